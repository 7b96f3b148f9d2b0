/* Replacement of the two Windows kernel32 ini-file functions that the plug-in calls through
 * [DllImport("kernel32")] (ANSI forms; under Mono the strings arrive as UTF-8).
 * Sections and keys match without regard to case; a backslash in the file path counts as a
 * separator, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define LINE 4096

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static FILE *open_ini(const char *path, const char *mode)
{
    char p[LINE], *c;
    snprintf(p, sizeof p, "%s", path);
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    return fopen(p, mode);
}

/* 0 = other line, 1 = section header (name in *name), 2 = key=value (key in *name, value in *val) */
static int parse(char *line, char **name, char **val)
{
    char *s = trim(line), *e;
    if (*s == '[' && (e = strchr(s, ']'))) { *e = 0; *name = trim(s + 1); return 1; }
    if (*s == ';' || !(e = strchr(s, '='))) return 0;
    *e = 0; *name = trim(s); *val = trim(e + 1);
    return 2;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char line[LINE], *name, *val, *found = NULL;
    int in = 0, n;
    FILE *f;
    if (size <= 0) return 0;
    if ((f = open_ini(path, "r")) != NULL) {
        while (!found && fgets(line, sizeof line, f)) {
            int k = parse(line, &name, &val);
            if (k == 1) in = strcasecmp(name, section) == 0;
            else if (k == 2 && in && strcasecmp(name, key) == 0) found = val;
        }
        fclose(f);
    }
    if (!found) found = (char *)(def ? def : "");
    n = strlen(found);
    if (n >= 2 && (found[0] == '"' || found[0] == '\'') && found[n - 1] == found[0]) { found++; n -= 2; }
    if (n > size - 1) {                      /* cut, but not inside a UTF-8 character */
        n = size - 1;
        while (n > 0 && ((unsigned char)found[n] & 0xC0) == 0x80) n--;
    }
    memmove(ret, found, n);
    ret[n] = 0;
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char **lines = NULL, buf[LINE], *name, *v;
    int n = 0, i, start = -1, end = -1, hit = -1, last = -1;
    FILE *f;
    if (!section) return 0;
    if ((f = open_ini(path, "r")) != NULL) {
        while (fgets(buf, sizeof buf, f)) {
            lines = realloc(lines, (n + 1) * sizeof *lines);
            buf[strcspn(buf, "\r\n")] = 0;
            lines[n++] = strdup(buf);
        }
        fclose(f);
    }
    /* the section's header, its end, the key's line and its last non-blank line */
    for (i = 0; i < n; i++) {
        int k;
        strcpy(buf, lines[i]);
        k = parse(buf, &name, &v);
        if (k == 1) {
            if (start >= 0) { end = i; break; }
            if (strcasecmp(name, section) == 0) start = last = i;
        } else if (start >= 0) {
            if (k == 2 && hit < 0 && key && strcasecmp(name, key) == 0) hit = i;
            if (*trim(buf)) last = i;
        }
    }
    if (end < 0) end = n;
    if (!(f = open_ini(path, "w"))) return 0;
    for (i = 0; i < n; i++) {
        if (start >= 0 && !key && i >= start && i < end) continue;       /* key NULL: drop the section */
        if (i == hit) { if (val) fprintf(f, "%s=%s\n", key, val); }      /* val NULL: drop the key */
        else fprintf(f, "%s\n", lines[i]);
        if (i == last && hit < 0 && key && val) fprintf(f, "%s=%s\n", key, val);
        free(lines[i]);
    }
    if (start < 0 && key && val) fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    fclose(f);
    free(lines);
    return 1;
}
