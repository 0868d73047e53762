/*
 * Stand-in for the Windows kernel32.dll calls the program makes: the private
 * profile (INI file) functions, debug output, beep, drive type, long path names and the
 * module loading calls. Mono maps kernel32.dll to this library through the calling
 * assembly's .dll.config. Strings arrive as UTF-8; INI files are read and written back in
 * their own encoding (UTF-16LE with byte order mark, UTF-8, or single-byte Latin-1).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <link.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

enum encoding { ENC_UTF8, ENC_UTF8_BOM, ENC_UTF16, ENC_LATIN1 };

struct line { char *text; };

struct ini {
    enum encoding enc;
    struct line *lines;
    int count, cap;
};

static void add_line(struct ini *ini, const char *s, size_t n)
{
    if (ini->count == ini->cap) {
        ini->cap = ini->cap ? ini->cap * 2 : 32;
        ini->lines = realloc(ini->lines, ini->cap * sizeof(struct line));
    }
    char *t = malloc(n + 1);
    memcpy(t, s, n);
    t[n] = 0;
    ini->lines[ini->count++].text = t;
}

static void insert_line(struct ini *ini, int at, const char *s)
{
    add_line(ini, s, strlen(s));
    struct line l = ini->lines[ini->count - 1];
    memmove(&ini->lines[at + 1], &ini->lines[at], (ini->count - 1 - at) * sizeof(struct line));
    ini->lines[at] = l;
}

static void remove_line(struct ini *ini, int at)
{
    free(ini->lines[at].text);
    memmove(&ini->lines[at], &ini->lines[at + 1], (ini->count - at - 1) * sizeof(struct line));
    ini->count--;
}

static void free_ini(struct ini *ini)
{
    for (int i = 0; i < ini->count; i++)
        free(ini->lines[i].text);
    free(ini->lines);
}

static int valid_utf8(const unsigned char *s, size_t n)
{
    for (size_t i = 0; i < n;) {
        int k = s[i] < 0x80 ? 0 : (s[i] & 0xE0) == 0xC0 ? 1 : (s[i] & 0xF0) == 0xE0 ? 2 : (s[i] & 0xF8) == 0xF0 ? 3 : -1;
        if (k < 0 || i + k >= n + (k ? 0 : 1))
            return 0;
        for (int j = 1; j <= k; j++)
            if ((s[i + j] & 0xC0) != 0x80)
                return 0;
        i += k + 1;
    }
    return 1;
}

static size_t put_utf8(char *out, unsigned cp)
{
    if (cp < 0x80) { out[0] = cp; return 1; }
    if (cp < 0x800) { out[0] = 0xC0 | cp >> 6; out[1] = 0x80 | (cp & 0x3F); return 2; }
    if (cp < 0x10000) { out[0] = 0xE0 | cp >> 12; out[1] = 0x80 | (cp >> 6 & 0x3F); out[2] = 0x80 | (cp & 0x3F); return 3; }
    out[0] = 0xF0 | cp >> 18; out[1] = 0x80 | (cp >> 12 & 0x3F); out[2] = 0x80 | (cp >> 6 & 0x3F); out[3] = 0x80 | (cp & 0x3F);
    return 4;
}

/* Reads the file into lines of UTF-8 text; a missing file gives no lines. */
static void load(struct ini *ini, const char *file)
{
    memset(ini, 0, sizeof *ini);
    FILE *f = fopen(file, "rb");
    if (!f)
        return;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *raw = malloc(n + 1);
    n = fread(raw, 1, n, f);
    fclose(f);

    char *text = malloc(n * 2 + 4);
    size_t len = 0;
    if (n >= 2 && raw[0] == 0xFF && raw[1] == 0xFE) {
        ini->enc = ENC_UTF16;
        for (long i = 2; i + 1 < n; i += 2) {
            unsigned cp = raw[i] | raw[i + 1] << 8;
            if (cp >= 0xD800 && cp < 0xDC00 && i + 3 < n) {
                unsigned lo = raw[i + 2] | raw[i + 3] << 8;
                cp = 0x10000 + ((cp - 0xD800) << 10) + (lo - 0xDC00);
                i += 2;
            }
            len += put_utf8(text + len, cp);
        }
    } else if (n >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF) {
        ini->enc = ENC_UTF8_BOM;
        memcpy(text, raw + 3, n - 3);
        len = n - 3;
    } else if (valid_utf8(raw, n)) {
        ini->enc = ENC_UTF8;
        memcpy(text, raw, n);
        len = n;
    } else {
        ini->enc = ENC_LATIN1;
        for (long i = 0; i < n; i++)
            len += put_utf8(text + len, raw[i]);
    }
    free(raw);

    size_t start = 0;
    for (size_t i = 0; i <= len; i++) {
        if (i == len || text[i] == '\n') {
            size_t end = i;
            if (end > start && text[end - 1] == '\r')
                end--;
            if (i < len || end > start)
                add_line(ini, text + start, end - start);
            start = i + 1;
        }
    }
    free(text);
}

static int save(struct ini *ini, const char *file)
{
    FILE *f = fopen(file, "wb");
    if (!f)
        return 0;
    if (ini->enc == ENC_UTF16)
        fputs("\xFF\xFE", f);
    else if (ini->enc == ENC_UTF8_BOM)
        fputs("\xEF\xBB\xBF", f);
    for (int i = 0; i < ini->count; i++) {
        const unsigned char *s = (const unsigned char *)ini->lines[i].text;
        char buf[8];
        for (size_t k = 0; s[k];) {
            unsigned cp = s[k];
            int extra = cp < 0x80 ? 0 : cp < 0xE0 ? 1 : cp < 0xF0 ? 2 : 3;
            if (extra)
                cp &= 0x3F >> extra;
            for (int j = 1; j <= extra && s[k + j]; j++)
                cp = cp << 6 | (s[k + j] & 0x3F);
            k += extra + 1;
            if (ini->enc == ENC_UTF16) {
                if (cp >= 0x10000) {
                    unsigned v = cp - 0x10000, hi = 0xD800 + (v >> 10), lo = 0xDC00 + (v & 0x3FF);
                    fputc(hi & 0xFF, f); fputc(hi >> 8, f); fputc(lo & 0xFF, f); fputc(lo >> 8, f);
                } else {
                    fputc(cp & 0xFF, f); fputc(cp >> 8, f);
                }
            } else if (ini->enc == ENC_LATIN1 && cp < 0x100) {
                fputc(cp, f);
            } else {
                fwrite(buf, 1, put_utf8(buf, cp), f);
            }
        }
        if (ini->enc == ENC_UTF16)
            fwrite("\r\0\n\0", 1, 4, f);
        else
            fputs("\r\n", f);
    }
    fclose(f);
    return 1;
}

/* Copies the trimmed text between s and e into a new string. */
static char *trimmed(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    char *t = malloc(e - s + 1);
    memcpy(t, s, e - s);
    t[e - s] = 0;
    return t;
}

/* The section name of a "[name]" line, or NULL. */
static char *section_of(const char *line)
{
    const char *s = line;
    while (isspace((unsigned char)*s)) s++;
    if (*s != '[')
        return NULL;
    const char *e = strchr(s, ']');
    return e ? trimmed(s + 1, e) : NULL;
}

/* The key of a "key=value" line (and where its value starts), or NULL. */
static char *key_of(const char *line, const char **value)
{
    const char *s = line;
    while (isspace((unsigned char)*s)) s++;
    if (*s == ';' || *s == '[' || *s == 0)
        return NULL;
    const char *eq = strchr(s, '=');
    if (!eq)
        return NULL;
    if (value)
        *value = eq + 1;
    return trimmed(s, eq);
}

/* Line index of the section header, or -1; *end receives the index after its last line. */
static int find_section(struct ini *ini, const char *section, int *end)
{
    int found = -1;
    for (int i = 0; i < ini->count; i++) {
        char *name = section_of(ini->lines[i].text);
        if (!name)
            continue;
        int match = strcasecmp(name, section) == 0;
        free(name);
        if (found >= 0) {
            *end = i;
            return found;
        }
        if (match)
            found = i;
    }
    *end = ini->count;
    return found;
}

static int find_key(struct ini *ini, int from, int to, const char *key, const char **value)
{
    for (int i = from; i < to; i++) {
        char *name = key_of(ini->lines[i].text, value);
        if (!name)
            continue;
        int match = strcasecmp(name, key) == 0;
        free(name);
        if (match)
            return i;
    }
    return -1;
}

/* Copies a list of strings into buf as "a\0b\0\0", cut to size; returns the chars copied. */
static int copy_list(char **items, int n, char *buf, int size)
{
    int pos = 0;
    for (int i = 0; i < n; i++) {
        int l = strlen(items[i]);
        if (pos + l + 2 > size) {
            l = size - pos - 2;
            if (l < 0) l = 0;
        }
        memcpy(buf + pos, items[i], l);
        pos += l;
        buf[pos++] = 0;
        if (pos + 1 >= size)
            break;
    }
    if (size > 0)
        buf[pos < size ? pos : size - 1] = 0;
    return pos;
}

int GetPrivateProfileStringW(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
    struct ini ini;
    int result;
    if (size <= 0)
        return 0;
    load(&ini, file);
    char *items[4096];
    int n = 0;
    if (section == NULL) {
        for (int i = 0; i < ini.count && n < 4096; i++)
            if ((items[n] = section_of(ini.lines[i].text)) != NULL)
                n++;
        result = copy_list(items, n, buf, size);
    } else {
        int end, start = find_section(&ini, section, &end);
        if (key == NULL) {
            for (int i = start + 1; start >= 0 && i < end && n < 4096; i++)
                if ((items[n] = key_of(ini.lines[i].text, NULL)) != NULL)
                    n++;
            result = copy_list(items, n, buf, size);
        } else {
            const char *value = NULL;
            char *text;
            if (start >= 0 && find_key(&ini, start + 1, end, key, &value) >= 0) {
                text = trimmed(value, value + strlen(value));
                int l = strlen(text);
                if (l >= 2 && (text[0] == '"' || text[0] == '\'') && text[l - 1] == text[0]) {
                    memmove(text, text + 1, l - 2);
                    text[l - 2] = 0;
                }
            } else {
                text = strdup(def ? def : "");
            }
            strncpy(buf, text, size - 1);
            buf[size - 1] = 0;
            result = strlen(buf);
            free(text);
        }
    }
    for (int i = 0; i < n; i++)
        free(items[i]);
    free_ini(&ini);
    return result;
}

int GetPrivateProfileString(const char *s, const char *k, const char *d, char *b, int n, const char *f)
{
    return GetPrivateProfileStringW(s, k, d, b, n, f);
}

int GetPrivateProfileIntW(const char *section, const char *key, int def, const char *file)
{
    char buf[64];
    if (GetPrivateProfileStringW(section, key, "", buf, sizeof buf, file) == 0)
        return def;
    char *end;
    long v = strtol(buf, &end, 10);
    return end == buf ? def : (int)v;
}

int GetPrivateProfileSectionNames(char *buf, int size, const char *file)
{
    return GetPrivateProfileStringW(NULL, NULL, NULL, buf, size, file);
}

int WritePrivateProfileStringW(const char *section, const char *key, const char *value, const char *file)
{
    struct ini ini;
    if (section == NULL)
        return 0;
    load(&ini, file);
    int end, start = find_section(&ini, section, &end);
    if (key == NULL) {
        while (start >= 0 && end > start)
            remove_line(&ini, --end);
    } else {
        int at = start >= 0 ? find_key(&ini, start + 1, end, key, NULL) : -1;
        if (value == NULL) {
            if (at >= 0)
                remove_line(&ini, at);
        } else {
            char *line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
            if (at >= 0) {
                free(ini.lines[at].text);
                ini.lines[at].text = line;
            } else {
                if (start < 0) {
                    char *header = malloc(strlen(section) + 3);
                    sprintf(header, "[%s]", section);
                    add_line(&ini, header, strlen(header));
                    free(header);
                    end = ini.count;
                }
                /* After the section's last key, before trailing blank lines. */
                while (end > 0 && ini.lines[end - 1].text[0] == 0 && section_of(ini.lines[end - 1].text) == NULL && end - 1 > start)
                    end--;
                insert_line(&ini, end, line);
                free(line);
            }
        }
    }
    int ok = save(&ini, file);
    free_ini(&ini);
    return ok;
}

int WritePrivateProfileString(const char *s, const char *k, const char *v, const char *f)
{
    return WritePrivateProfileStringW(s, k, v, f);
}

/* Replaces a section with the "key=value" strings of a double-null list; NULL deletes it. */
int WritePrivateProfileSectionW(const char *section, const char *list, const char *file)
{
    if (!WritePrivateProfileStringW(section, NULL, NULL, file))
        return 0;
    for (const char *p = list; p && *p; p += strlen(p) + 1) {
        const char *value;
        char *key = key_of(p, &value);
        if (key) {
            WritePrivateProfileStringW(section, key, value, file);
            free(key);
        }
    }
    return 1;
}

void OutputDebugString(const char *message)
{
    if (getenv("OUTPUTDEBUGSTRING") && message)
        fputs(message, stderr);
}

int Beep(int frequency, int duration)
{
    return 1;
}

/* DRIVE_FIXED for a path that exists, DRIVE_NO_ROOT_DIR otherwise. */
int GetDriveType(const char *root)
{
    struct stat st;
    return root && stat(root, &st) == 0 ? 3 : 1;
}

/* Paths here have no short form: the path itself when it exists. */
int GetLongPathName(const char *shortPath, char *buf, int size)
{
    struct stat st;
    if (!shortPath || stat(shortPath, &st) != 0)
        return 0;
    int l = strlen(shortPath);
    if (l >= size)
        return l + 1;
    strcpy(buf, shortPath);
    return l;
}

int GetLongPathNameW(const char *s, char *b, int n)
{
    return GetLongPathName(s, b, n);
}

void *LoadLibrary(const char *name)
{
    return dlopen(name, RTLD_NOW);
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

int GetModuleFileName(void *module, char *buf, int size)
{
    struct link_map *map = NULL;
    const char *path = NULL;
    char self[4096];
    if (module == NULL) {
        ssize_t l = readlink("/proc/self/exe", self, sizeof self - 1);
        if (l < 0)
            return 0;
        self[l] = 0;
        path = self;
    } else if (dlinfo(module, RTLD_DI_LINKMAP, &map) == 0 && map) {
        path = map->l_name;
    }
    if (!path || size <= 0)
        return 0;
    strncpy(buf, path, size - 1);
    buf[size - 1] = 0;
    return strlen(buf);
}

int GetCurrentThreadId(void)
{
    return (int)gettid();
}
