/*
 * Stand-in for bstrc20.dll, the native trace library. It writes each trace
 * message as one line "time thread category message" to the file named by the environment
 * variable BSTRC20_FILE; without it the trace monitor counts as not attached and messages
 * are dropped, as with the real library when no monitor runs.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <pthread.h>

typedef int (*trace_callback)(int message, int status);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char app_id[64];

static const char *trace_file(void)
{
    const char *f = getenv("BSTRC20_FILE");
    return f && *f ? f : NULL;
}

short TraceInit(const char *appId, const char *appText, const char *registryPath)
{
    snprintf(app_id, sizeof app_id, "%s", appId ? appId : "");
    return 0;
}

int TraceFree(const char *appId)
{
    return 0;
}

int IsTraceMonitor(void)
{
    return trace_file() != NULL;
}

/* Message 1 tells the program whether the monitor is attached (status 1) or not. */
int CallbackInit(const char *appId, trace_callback callback)
{
    if (callback)
        callback(1, IsTraceMonitor());
    return 1;
}

int TraceMsgDotNet(const char *category, int threadNo, const char *message, int onlyWin, int direction, int length)
{
    const char *name = trace_file();
    if (!name || !message)
        return 0;
    pthread_mutex_lock(&lock);
    FILE *f = fopen(name, "a");
    if (f) {
        char stamp[32];
        time_t now = time(NULL);
        strftime(stamp, sizeof stamp, "%H:%M:%S", localtime(&now));
        fprintf(f, "%s %s %4d %-10s %s\n", stamp, app_id, threadNo, category ? category : "", message);
        fclose(f);
    }
    pthread_mutex_unlock(&lock);
    return f != NULL;
}
