/*
 * shell32.c - STAND-IN for Windows shell32.dll's ShellExecute, which the
 * add-in binds in src/PlatformInterop.cs.  Nothing is opened: it says what it
 * was asked to open, "ShellExecute: <operation> <file>" ('\\' mapped to '/'),
 * on standard error and appended to $STANDIN_LOG when that is set, and
 * returns 42 (a value > 32 means success).
 *
 * Build: cc -shared -fPIC -O2 -o libshell32.so shell32.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

static void put(FILE *f, const char *s)
{
    for (; s && *s; s++) fputc(*s == '\\' ? '/' : *s, f);
}

static void say(FILE *f, const char *op, const char *file)
{
    fputs("ShellExecute: ", f);
    put(f, op ? op : "open");
    fputc(' ', f);
    put(f, file);
    fputc('\n', f);
}

EXPORT void *ShellExecute(void *hwnd, const char *lpOperation, const char *lpFile,
                          const char *lpParameters, const char *lpDirectory, int nShowCmd)
{
    (void)hwnd; (void)lpParameters; (void)lpDirectory; (void)nShowCmd;
    say(stderr, lpOperation, lpFile);
    const char *log = getenv("STANDIN_LOG");
    if (log && *log) {
        FILE *f = fopen(log, "a");
        if (f) { say(f, lpOperation, lpFile); fclose(f); }
    }
    return (void *)42;
}

EXPORT void *ShellExecuteA(void *hwnd, const char *lpOperation, const char *lpFile,
                           const char *lpParameters, const char *lpDirectory, int nShowCmd)
{
    return ShellExecute(hwnd, lpOperation, lpFile, lpParameters, lpDirectory, nShowCmd);
}
