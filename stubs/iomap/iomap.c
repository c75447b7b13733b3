/*
 * iomap.c - STAND-IN for Windows path handling in native code: an LD_PRELOAD
 * shim used by the start script and the tests.  The add-in builds paths with
 * '\\' separators; Mono's MONO_IOMAP=all maps them for managed file calls but
 * not for libgdiplus (System.Drawing), which opens files with fopen.  This
 * wraps fopen and fopen64 and maps '\\' to '/' in any path containing one.
 *
 * Build: cc -shared -fPIC -o libiomap.so iomap.c -ldl
 * Use:   LD_PRELOAD=/path/to/libiomap.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef FILE *(*fopen_fn)(const char *, const char *);

/* A copy of p with '\\' turned into '/', or NULL when p has no '\\'. */
static char *map(const char *p)
{
    if (!p || !strchr(p, '\\')) return NULL;
    char *q = strdup(p);
    for (char *c = q; c && *c; c++)
        if (*c == '\\') *c = '/';
    return q;
}

#define WRAP(name)                                                  \
    FILE *name(const char *p, const char *m)                        \
    {                                                               \
        static fopen_fn real;                                       \
        if (!real) real = (fopen_fn)dlsym(RTLD_NEXT, #name);        \
        char *q = map(p);                                           \
        FILE *f = real(q ? q : p, m);                               \
        free(q);                                                    \
        return f;                                                   \
    }

WRAP(fopen)
WRAP(fopen64)
