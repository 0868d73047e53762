/*
 * Stand-in for the winmm.dll mixer and wave device calls the program makes. It
 * offers the sound cards named in the environment variable WINMM_DEVICES (comma separated;
 * default "Onboard Audio,USB Headset"), each with a mixer of two destination lines, Speakers
 * (sources Wave and Microphone) and Recording (source Microphone), every line with a volume
 * (0..65535) and a mute control, and one wave-in and one wave-out device of the card's name.
 * It keeps the control values; with WINMM_FILE set it reads them from that file at start and
 * writes them there on every change, one line "card/line/control value".
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <stddef.h>
#include <pthread.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALPARAM 11
#define MIXERR_INVALLINE 1024
#define MIXERR_INVALCONTROL 1025

#define CT_MUTE 0x20010002u
#define CT_VOLUME 0x50030001u

#define MAX_CARDS 8

typedef struct { uint16_t wMid, wPid; uint32_t vDriverVersion; char szPname[32]; uint32_t fdwSupport, cDestinations; } MIXERCAPS;
typedef struct { uint32_t dwType, dwDeviceID; uint16_t wMid, wPid; uint32_t vDriverVersion; char szPname[32]; } TARGET;
typedef struct {
    uint32_t cbStruct, dwDestination, dwSource, dwLineID, fdwLine, dwUser, dwComponentType, cChannels, cConnections, cControls;
    char szShortName[16], szName[64];
    TARGET target;
} MIXERLINE;
typedef struct {
    uint32_t cbStruct, dwControlID, dwControlType, fdwControl, cMultipleItems;
    char szShortName[16], szName[64];
    uint32_t lMinimum, lMaximum, reserved[10];
} MIXERCONTROL;
typedef struct { uint32_t cbStruct, dwLineID, dwControl, cControls, cbmxctrl; MIXERCONTROL *pamxctrl; } MIXERLINECONTROLS;
typedef struct { uint32_t cbStruct, dwControlID, cChannels, cMultipleItems, cbDetails; uint32_t *paDetails; } MIXERCONTROLDETAILS;
typedef struct { uint16_t wMid, wPid; uint32_t vDriverVersion; char szPname[32]; uint32_t dwFormats; uint16_t wChannels, wReserved1; uint32_t dwSupport; } WAVECAPS;

/* A line: destination d (0, 1) and source s (0 = the destination itself, 1.. its sources). */
struct line { const char *name; uint32_t type; uint32_t volume, mute; };

static const char *dest_names[] = { "Speakers", "Recording" };
static const uint32_t dest_types[] = { 4 /* speakers */, 7 /* wave in */ };
static const int source_count[] = { 2, 1 };
static const char *source_names[2][2] = { { "Wave", "Microphone" }, { "Microphone", 0 } };
static const uint32_t source_types[2][2] = { { 0x1008 /* wave out */, 0x1003 /* microphone */ }, { 0x1003, 0 } };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int card_count = -1;
static char cards[MAX_CARDS][32];
static struct line lines[MAX_CARDS][2][3];

static void save(void)
{
    const char *name = getenv("WINMM_FILE");
    FILE *f = name && *name ? fopen(name, "w") : NULL;
    if (!f)
        return;
    for (int c = 0; c < card_count; c++)
        for (int d = 0; d < 2; d++)
            for (int s = 0; s <= source_count[d]; s++) {
                fprintf(f, "%s/%s/Volume %u\n", cards[c], lines[c][d][s].name, lines[c][d][s].volume);
                fprintf(f, "%s/%s/Mute %u\n", cards[c], lines[c][d][s].name, lines[c][d][s].mute);
            }
    fclose(f);
}

static void load(void)
{
    const char *name = getenv("WINMM_FILE");
    FILE *f = name && *name ? fopen(name, "r") : NULL;
    char text[256];
    if (!f)
        return;
    while (fgets(text, sizeof text, f)) {
        char *value = strrchr(text, ' ');
        if (!value)
            continue;
        *value++ = 0;
        for (int c = 0; c < card_count; c++)
            for (int d = 0; d < 2; d++)
                for (int s = 0; s <= source_count[d]; s++) {
                    char key[160];
                    snprintf(key, sizeof key, "%s/%s/Volume", cards[c], lines[c][d][s].name);
                    if (!strcmp(key, text))
                        lines[c][d][s].volume = (uint32_t)strtoul(value, 0, 10);
                    snprintf(key, sizeof key, "%s/%s/Mute", cards[c], lines[c][d][s].name);
                    if (!strcmp(key, text))
                        lines[c][d][s].mute = (uint32_t)strtoul(value, 0, 10);
                }
    }
    fclose(f);
}

/* Called under the lock. */
static void init(void)
{
    if (card_count >= 0)
        return;
    const char *env = getenv("WINMM_DEVICES");
    char list[512];
    snprintf(list, sizeof list, "%s", env && *env ? env : "Onboard Audio,USB Headset");
    card_count = 0;
    for (char *tok = strtok(list, ","); tok && card_count < MAX_CARDS; tok = strtok(NULL, ",")) {
        snprintf(cards[card_count], 32, "%s", tok);
        for (int d = 0; d < 2; d++)
            for (int s = 0; s <= source_count[d]; s++) {
                struct line *l = &lines[card_count][d][s];
                l->name = s ? source_names[d][s - 1] : dest_names[d];
                l->type = s ? source_types[d][s - 1] : dest_types[d];
                l->volume = 32768;
                l->mute = 0;
            }
        card_count++;
    }
    load();
}

/* Line ids: card << 16 | destination << 8 | source; control ids: line id << 4 | control. */
static uint32_t line_id(int c, int d, int s) { return (uint32_t)c << 16 | (uint32_t)d << 8 | (uint32_t)s; }

static struct line *find_line(uint32_t id, int *pc, int *pd, int *ps)
{
    int c = id >> 16, d = (id >> 8) & 0xff, s = id & 0xff;
    if (c >= card_count || d > 1 || s > source_count[d])
        return NULL;
    if (pc) { *pc = c; *pd = d; *ps = s; }
    return &lines[c][d][s];
}

static void fill_line(MIXERLINE *ml, int c, int d, int s)
{
    struct line *l = &lines[c][d][s];
    ml->dwDestination = d;
    ml->dwSource = s ? s - 1 : 0;
    ml->dwLineID = line_id(c, d, s);
    ml->fdwLine = 1; /* active */
    ml->dwComponentType = l->type;
    ml->cChannels = 1;
    ml->cConnections = s ? 0 : source_count[d];
    ml->cControls = 2;
    snprintf(ml->szShortName, sizeof ml->szShortName, "%s", l->name);
    snprintf(ml->szName, sizeof ml->szName, "%s", l->name);
    memset(&ml->target, 0, sizeof ml->target);
    ml->target.dwType = d ? 2 /* wave in */ : 1 /* wave out */;
    ml->target.dwDeviceID = c;
    snprintf(ml->target.szPname, sizeof ml->target.szPname, "%s", cards[c]);
}

static void fill_control(MIXERCONTROL *mc, uint32_t lineid, int volume)
{
    memset(mc, 0, sizeof *mc);
    mc->cbStruct = sizeof *mc;
    mc->dwControlID = lineid << 4 | (volume ? 1 : 2);
    mc->dwControlType = volume ? CT_VOLUME : CT_MUTE;
    snprintf(mc->szShortName, sizeof mc->szShortName, "%s", volume ? "Volume" : "Mute");
    snprintf(mc->szName, sizeof mc->szName, "%s", volume ? "Volume" : "Mute");
    mc->lMinimum = 0;
    mc->lMaximum = volume ? 65535 : 1;
}

unsigned mixerGetNumDevs(void)
{
    pthread_mutex_lock(&lock);
    init();
    pthread_mutex_unlock(&lock);
    return card_count;
}

unsigned mixerGetDevCaps(unsigned id, MIXERCAPS *caps, int size)
{
    pthread_mutex_lock(&lock);
    init();
    unsigned rc = MMSYSERR_BADDEVICEID;
    if (id < (unsigned)card_count && caps) {
        memset(caps, 0, sizeof *caps);
        caps->vDriverVersion = 0x0100;
        snprintf(caps->szPname, sizeof caps->szPname, "%s", cards[id]);
        caps->cDestinations = 2;
        rc = MMSYSERR_NOERROR;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

unsigned mixerGetLineInfo(unsigned id, MIXERLINE *ml, unsigned flags)
{
    pthread_mutex_lock(&lock);
    init();
    unsigned rc = MMSYSERR_BADDEVICEID;
    if (id < (unsigned)card_count && ml) {
        int c = id, d, s;
        rc = MIXERR_INVALLINE;
        switch (flags & 0xf) {
        case 0: /* by destination */
            if (ml->dwDestination < 2) { fill_line(ml, c, ml->dwDestination, 0); rc = MMSYSERR_NOERROR; }
            break;
        case 1: /* by destination and source */
            if (ml->dwDestination < 2 && ml->dwSource < (uint32_t)source_count[ml->dwDestination]) {
                fill_line(ml, c, ml->dwDestination, ml->dwSource + 1);
                rc = MMSYSERR_NOERROR;
            }
            break;
        case 2: /* by line id */
            if (find_line(ml->dwLineID, &c, &d, &s) && c == (int)id) { fill_line(ml, c, d, s); rc = MMSYSERR_NOERROR; }
            break;
        case 3: /* by component type */
            for (d = 0; d < 2 && rc; d++)
                for (s = 0; s <= source_count[d] && rc; s++)
                    if (lines[c][d][s].type == ml->dwComponentType) { fill_line(ml, c, d, s); rc = MMSYSERR_NOERROR; }
            break;
        default:
            rc = MMSYSERR_INVALPARAM;
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

unsigned mixerGetLineControls(unsigned id, MIXERLINECONTROLS *mlc, unsigned flags)
{
    pthread_mutex_lock(&lock);
    init();
    unsigned rc = MMSYSERR_BADDEVICEID;
    if (id < (unsigned)card_count && mlc && mlc->pamxctrl) {
        uint32_t lineid = mlc->dwLineID;
        rc = MIXERR_INVALLINE;
        switch (flags & 0xf) {
        case 0: /* all */
            if (find_line(lineid, 0, 0, 0) && mlc->cControls >= 2) {
                fill_control(&mlc->pamxctrl[0], lineid, 1);
                fill_control(&mlc->pamxctrl[1], lineid, 0);
                rc = MMSYSERR_NOERROR;
            }
            break;
        case 1: /* one by id */
            lineid = mlc->dwControl >> 4;
            if (find_line(lineid, 0, 0, 0) && (mlc->dwControl & 0xf) >= 1 && (mlc->dwControl & 0xf) <= 2) {
                fill_control(mlc->pamxctrl, lineid, (mlc->dwControl & 0xf) == 1);
                mlc->dwLineID = lineid;
                rc = MMSYSERR_NOERROR;
            } else
                rc = MIXERR_INVALCONTROL;
            break;
        case 2: /* one by type */
            if (find_line(lineid, 0, 0, 0)) {
                rc = MIXERR_INVALCONTROL;
                if (mlc->dwControl == CT_VOLUME || mlc->dwControl == CT_MUTE) {
                    fill_control(mlc->pamxctrl, lineid, mlc->dwControl == CT_VOLUME);
                    rc = MMSYSERR_NOERROR;
                }
            }
            break;
        default:
            rc = MMSYSERR_INVALPARAM;
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

static unsigned control_details(unsigned id, MIXERCONTROLDETAILS *mcd, int set)
{
    pthread_mutex_lock(&lock);
    init();
    unsigned rc = MMSYSERR_BADDEVICEID;
    if (id < (unsigned)card_count && mcd) {
        int c, d, s;
        struct line *l = find_line(mcd->dwControlID >> 4, &c, &d, &s);
        unsigned kind = mcd->dwControlID & 0xf;
        rc = MIXERR_INVALCONTROL;
        if (l && c == (int)id && (kind == 1 || kind == 2) && mcd->paDetails && mcd->cbDetails == 4) {
            uint32_t *value = kind == 1 ? &l->volume : &l->mute;
            uint32_t channels = mcd->cChannels ? mcd->cChannels : 1;
            if (set) {
                *value = kind == 1 ? (mcd->paDetails[0] > 65535 ? 65535 : mcd->paDetails[0]) : (mcd->paDetails[0] != 0);
                save();
            } else
                for (uint32_t i = 0; i < channels; i++)
                    mcd->paDetails[i] = *value;
            rc = MMSYSERR_NOERROR;
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

unsigned mixerGetControlDetails(unsigned id, MIXERCONTROLDETAILS *mcd, unsigned flags)
{
    return control_details(id, mcd, 0);
}

unsigned mixerSetControlDetails(unsigned id, MIXERCONTROLDETAILS *mcd, unsigned flags)
{
    return control_details(id, mcd, 1);
}

unsigned waveOutGetNumDevs(void) { return mixerGetNumDevs(); }
unsigned waveInGetNumDevs(void) { return mixerGetNumDevs(); }

static unsigned wave_caps(unsigned id, WAVECAPS *caps)
{
    pthread_mutex_lock(&lock);
    init();
    unsigned rc = MMSYSERR_BADDEVICEID;
    if (id < (unsigned)card_count && caps) {
        memset(caps, 0, offsetof(WAVECAPS, dwSupport)); /* wave-in caps end before dwSupport */
        caps->vDriverVersion = 0x0100;
        snprintf(caps->szPname, sizeof caps->szPname, "%s", cards[id]);
        caps->wChannels = 1;
        rc = MMSYSERR_NOERROR;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

unsigned waveOutGetDevCaps(unsigned id, WAVECAPS *caps, int size) { return wave_caps(id, caps); }
unsigned waveInGetDevCaps(unsigned id, WAVECAPS *caps, int size) { return wave_caps(id, caps); }
