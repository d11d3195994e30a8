/*
 * Stand-in for the Windows profile API: GetPrivateProfileString and WritePrivateProfileString,
 * the two kernel32 calls that IniFile imports, in their ANSI form. Built as libkernel32.so beside
 * the program, where Mono looks for DllImport("kernel32") on Linux.
 *
 * Sections and keys match without regard to case, as on Windows; a backslash in the path is a
 * directory separator; lines are written with CRLF and read with or without the CR.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Copies the path with each backslash turned into a slash. */
static char *unix_path(const char *path)
{
    char *p, *copy = strdup(path);
    for (p = copy; *p; p++)
        if (*p == '\\')
            *p = '/';
    return copy;
}

/* Reads the whole file, NUL-terminated; a missing file reads as empty. */
static char *load(const char *path, size_t *len)
{
    char *name = unix_path(path), *text;
    FILE *f = fopen(name, "rb");
    long n = 0;
    free(name);
    if (f) {
        fseek(f, 0, SEEK_END);
        n = ftell(f);
        fseek(f, 0, SEEK_SET);
    }
    text = malloc(n + 1);
    if (f) {
        n = fread(text, 1, n, f);
        fclose(f);
    }
    text[n] = '\0';
    *len = n;
    return text;
}

/* Trims blanks from both ends of [*start, *end). */
static void trim(const char **start, const char **end)
{
    while (*start < *end && isspace((unsigned char)**start))
        (*start)++;
    while (*end > *start && isspace((unsigned char)(*end)[-1]))
        (*end)--;
}

static int same(const char *start, const char *end, const char *name)
{
    return strlen(name) == (size_t)(end - start) && strncasecmp(start, name, end - start) == 0;
}

/*
 * Walks the lines of text. For the key in the section it gives the line's start and end (before
 * its line break) and the value's start and end, and returns 1; otherwise *line_start is where a
 * new key goes: after the section's last non-blank line, or -1 when there is no such section.
 */
static int find(const char *text, const char *section, const char *key,
                long *line_start, long *line_end, const char **value, const char **value_end)
{
    const char *line = text, *next, *end, *s, *e, *eq, *end_of_value;
    int inside = 0;
    *line_start = -1;
    for (; *line; line = next) {
        next = strchr(line, '\n');
        next = next ? next + 1 : line + strlen(line);
        s = line;
        e = end = (next > line && next[-1] == '\n') ? next - 1 : next;
        trim(&s, &e);
        if (s < e && *s == '[') {
            eq = memchr(s, ']', e - s);
            s++;
            e = eq ? eq : e;
            trim(&s, &e);
            inside = same(s, e, section);
            if (inside)
                *line_start = next - text;
            continue;
        }
        if (!inside || s == e)
            continue;
        *line_start = next - text;
        eq = memchr(s, '=', e - s);
        if (!eq)
            continue;
        end_of_value = e;
        e = eq;
        trim(&s, &e);
        if (same(s, e, key)) {
            *value = eq + 1;
            *value_end = end_of_value;
            trim(value, value_end);
            *line_start = line - text;
            *line_end = end - text;
            if (*line_end > *line_start && text[*line_end - 1] == '\r')
                (*line_end)--;
            return 1;
        }
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    size_t len;
    long line_start, line_end;
    const char *value = def ? def : "", *value_end = value + strlen(value);
    char *text = load(filePath, &len);
    int n;

    find(text, section, key, &line_start, &line_end, &value, &value_end);
    n = value_end - value;
    if (n > size - 1)
        n = size - 1;
    memcpy(retVal, value, n);
    retVal[n] = '\0';
    free(text);
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *val,
                              const char *filePath)
{
    size_t len;
    long line_start, line_end;
    const char *value, *value_end;
    char *text = load(filePath, &len), *name = unix_path(filePath);
    int found = find(text, section, key, &line_start, &line_end, &value, &value_end);
    FILE *f = fopen(name, "wb");
    int ok = 0;

    if (f) {
        if (found)
            fprintf(f, "%.*s%s=%s%s", (int)line_start, text, key, val, text + line_end);
        else if (line_start >= 0)
            fprintf(f, "%.*s%s%s=%s\r\n%s", (int)line_start, text,
                    (line_start > 0 && text[line_start - 1] != '\n') ? "\r\n" : "",
                    key, val, text + line_start);
        else
            fprintf(f, "%s%s[%s]\r\n%s=%s\r\n", text,
                    (len > 0 && text[len - 1] != '\n') ? "\r\n" : "", section, key, val);
        ok = fclose(f) == 0;
    }
    free(text);
    free(name);
    return ok;
}
