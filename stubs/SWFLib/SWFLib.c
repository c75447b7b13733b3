/*
 * SWFLib.c - STAND-IN for the native Flash writer SWFLib.dll that the add-in
 * binds in src/SWFLib.cs.  The real library cannot be had; this plain
 * replacement keeps what each call is given (counts per slide), prints one
 * line per call to standard error (and appends it to $STANDIN_LOG when set),
 * and writes a small valid but empty uncompressed SWF: a white background and
 * one empty frame per slide.  No shapes, text, images or sound are rendered.
 *
 * Build: cc -shared -fPIC -O2 -o libSWFLib.so SWFLib.c
 *
 * Marshalling under Mono: C# bool = 4-byte int, string = const char* (UTF-8),
 * ref byte = unsigned char*, classes passed [In] = pointer to the struct.
 */
#define _GNU_SOURCE
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <errno.h>
#include <unistd.h>
#include <sys/types.h>
#include <sys/wait.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct {
    const char *Text;
    const char *FontName;
    int X, Y, Width, Height, Size, Color, Bold, Italic, Underline; /* Color: 0x00BBGGRR */
    float Rotation;
} TextInfo;

typedef struct { TextInfo Line; } TextInf;
typedef struct { int Width, Height; } MovieInfo; /* points = pixels */

/* ---- the movie being recorded ---- */

typedef struct { int items, texts, images, links, sounds, blanks; } Slide;

static int movie_w, movie_h, target_size, pic_quality; /* set by InitSWF */
static Slide *slides;      /* slides[0..nslides] : nslides finished + current */
static int nslides;        /* StopFrame calls in this movie */
static int cap;
static int finished;       /* set by EndCreateMovie / CreateSWF* */

static void new_movie(void)
{
    free(slides);
    cap = 16;
    slides = calloc((size_t)cap, sizeof *slides);
    nslides = 0;
    finished = 0;
}

/* Current slide; starts a new movie first when the last one was finished. */
static Slide *cur(void)
{
    if (!slides || finished) new_movie();
    if (nslides >= cap) {
        int ncap = cap * 2;
        Slide *p = realloc(slides, (size_t)ncap * sizeof *p);
        if (!p) return &slides[cap - 1];
        memset(p + cap, 0, (size_t)(ncap - cap) * sizeof *p);
        slides = p; cap = ncap;
    }
    return &slides[nslides];
}

/* ---- logging: one line to stderr and to $STANDIN_LOG ---- */

static char *line; static size_t line_len; static FILE *ls;

static void begin(const char *call) { ls = open_memstream(&line, &line_len); fprintf(ls, "SWFLib: %s", call); }
static void add(const char *fmt, ...) { va_list a; va_start(a, fmt); vfprintf(ls, fmt, a); va_end(a); }

static void add_str(const char *s)   /* quoted, kept on one line; '\\' left as is */
{
    fputc('"', ls);
    if (s) for (; *s; s++) {
        unsigned char c = (unsigned char)*s;
        if (c == '"') fputs("\\\"", ls);
        else if (c == '\r') fputs("\\r", ls);
        else if (c == '\n') fputs("\\n", ls);
        else if (c < 0x20) fprintf(ls, "\\x%02x", c);
        else fputc(c, ls);
    }
    fputc('"', ls);
}

static void add_texts(const TextInfo *t, int n)
{
    add(" texts=%d", n);
    for (int i = 0; t && i < n; i++) {
        fputs(" [", ls); add_str(t[i].Text);
        add(" %s %d #%06X u%d at %d,%d %dx%d]", t[i].FontName ? t[i].FontName : "?", t[i].Size,
            t[i].Color, t[i].Underline, t[i].X, t[i].Y, t[i].Width, t[i].Height);
    }
}

static void end(void)
{
    fclose(ls); ls = NULL;
    fprintf(stderr, "%s\n", line);
    const char *log = getenv("STANDIN_LOG");
    if (log && *log) {
        FILE *f = fopen(log, "a");
        if (f) { fprintf(f, "%s\n", line); fclose(f); }
    }
    free(line); line = NULL;
}

static char *slashes(const char *p)
{
    if (!p) return NULL;
    char *q = strdup(p);
    for (char *c = q; c && *c; c++) if (*c == '\\') *c = '/';
    return q;
}

/* ---- movie ---- */

EXPORT int InitSWF(const MovieInfo *i, int TargetSize, int picQuality)
{
    if (i) { movie_w = i->Width; movie_h = i->Height; }
    target_size = TargetSize; pic_quality = picQuality;
    new_movie();
    begin("InitSWF"); add(" size=%dx%d target=%d quality=%d", movie_w, movie_h, target_size, pic_quality); end();
    return 1;
}

EXPORT int PrepareMovie(void) { begin("PrepareMovie"); end(); return 1; }
EXPORT int ClickStopSound(void) { begin("ClickStopSound"); end(); return 1; }

EXPORT void SetSlide(int fmb)
{
    cur();
    begin("SetSlide"); add(" fmb=%d slide=%d", fmb, nslides + 1); end();
}

EXPORT int StopFrame(void)
{
    Slide *s = cur();
    begin("StopFrame"); add(" slide=%d items=%d", nslides + 1, s->items); end();
    nslides++;
    cur();   /* make room for the next slide */
    return 1;
}

EXPORT int EndCreateMovie(void)
{
    if (!slides) new_movie();
    begin("EndCreateMovie"); add(" slides=%d", nslides); end();
    finished = 1;
    return 1;
}

/* ---- content ---- */

EXPORT int InsertImage(int firstslide, unsigned char *b, int cxBmp, int cyBmp, int x, int y)
{
    (void)b;
    Slide *s = cur(); s->items++; s->images++;
    begin("InsertImage"); add(" firstslide=%d at %d,%d pixels=%dx%d", firstslide, x, y, cxBmp, cyBmp); end();
    return 1;
}

EXPORT int InsertShape(int master, int dms, int stemplate, int firstslide, TextInfo *ptiArr,
                       int trans, int tbCount, int zorder, float AppearAfter, int hideAfter)
{
    Slide *s = cur(); s->items++; s->texts += tbCount > 0 ? tbCount : 0;
    begin("InsertShape"); add(" master=%d zorder=%d", master, zorder);
    add_texts(ptiArr, tbCount);
    add(" trans=%d appear=%g hide=%d dms=%d stemplate=%d firstslide=%d",
        trans, AppearAfter, hideAfter, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertText(int master, int dms, int stemplate, int firstslide, TextInf *i, int trans, int zOrder)
{
    Slide *s = cur(); s->items++; s->texts++;
    begin("InsertText"); add(" master=%d zorder=%d", master, zOrder);
    add_texts(i ? &i->Line : NULL, i ? 1 : 0);
    add(" trans=%d dms=%d stemplate=%d firstslide=%d", trans, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertBlock(int master, int dms, int stemplate, int firstslide, TextInfo *ptiArr,
                       int trans, int tbCount, int zorder, unsigned char *pBMPData,
                       int width, int height, int x, int y, float rot,
                       const char *jpgImg, const char *url, int hideAfter)
{
    (void)pBMPData;
    Slide *s = cur(); s->items++; s->images++; s->texts += tbCount > 0 ? tbCount : 0;
    begin("InsertBlock"); add(" master=%d zorder=%d", master, zorder);
    add_texts(ptiArr, tbCount);
    add(" at %d,%d size=%dx%d rot=%g jpeg=", x, y, width, height, rot); add_str(jpgImg);
    add(" url="); add_str(url);
    add(" trans=%d hide=%d dms=%d stemplate=%d firstslide=%d", trans, hideAfter, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertImageJPEG(int master, int isbkgnd, int dms, int stemplate, int firstslide,
                           const char *JPEGFile, unsigned char *pAlphaData, int width, int height,
                           int x, int y, float rot, const char *url, int trans, int zOrder, int hideAfter)
{
    (void)pAlphaData;
    Slide *s = cur(); s->items++; s->images++;
    begin("InsertImageJPEG"); add(" master=%d zorder=%d file=", master, zOrder); add_str(JPEGFile);
    add(" at %d,%d size=%dx%d rot=%g background=%d url=", x, y, width, height, rot, isbkgnd); add_str(url);
    add(" trans=%d hide=%d dms=%d stemplate=%d firstslide=%d", trans, hideAfter, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertImagePNG(int master, int dms, int stemplate, int firstslide, unsigned char *pBMPData,
                          int width, int height, int x, int y, float rot, const char *url,
                          int trans, int zOrder, float AppearAfter, int hideAfter)
{
    (void)pBMPData;
    Slide *s = cur(); s->items++; s->images++;
    begin("InsertImagePNG"); add(" master=%d zorder=%d pixels=%dx%d at %d,%d rot=%g url=",
                                 master, zOrder, width, height, x, y, rot); add_str(url);
    add(" trans=%d appear=%g hide=%d dms=%d stemplate=%d firstslide=%d",
        trans, AppearAfter, hideAfter, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertImageWMF(int master, int dms, int stemplate, int firstslide, unsigned char *pBMPData,
                          int width, int height, int x, int y, float rot, const char *url,
                          int trans, int zOrder)
{
    (void)pBMPData;
    Slide *s = cur(); s->items++; s->images++;
    begin("InsertImageWMF"); add(" master=%d zorder=%d pixels=%dx%d at %d,%d rot=%g url=",
                                 master, zOrder, width, height, x, y, rot); add_str(url);
    add(" trans=%d dms=%d stemplate=%d firstslide=%d", trans, dms, stemplate, firstslide);
    end();
    return 1;
}

EXPORT int InsertHyperLink(int master, int stemplate, int width, int height, int x, int y, const char *url)
{
    Slide *s = cur(); s->items++; s->links++;
    begin("InsertHyperLink"); add(" master=%d at %d,%d size=%dx%d url=", master, x, y, width, height);
    add_str(url); add(" stemplate=%d", stemplate); end();
    return 1;
}

EXPORT int InsertBlank(int dms, int stemplate, int trans)
{
    Slide *s = cur(); s->blanks++;
    begin("InsertBlank"); add(" slide=%d trans=%d dms=%d stemplate=%d", nslides + 1, trans, dms, stemplate); end();
    return 1;
}

EXPORT int InsertSound(const char *filename, int firstslide)
{
    Slide *s = cur(); s->items++; s->sounds++;
    begin("InsertSound"); add(" file="); add_str(filename); add(" firstslide=%d", firstslide); end();
    return 1;
}

/* ---- SWF output ---- */

static int bits_for(unsigned v) { int n = 0; while (v) { n++; v >>= 1; } return n; }

static int write_swf(const char *call, const char *filename)
{
    if (!slides) new_movie();
    unsigned xmax = movie_w > 0 ? (unsigned)movie_w * 20u : 0, ymax = movie_h > 0 ? (unsigned)movie_h * 20u : 0;
    if (xmax > 0x3FFFFFFFu) xmax = 0x3FFFFFFFu;
    if (ymax > 0x3FFFFFFFu) ymax = 0x3FFFFFFFu;
    int nb = bits_for(xmax > ymax ? xmax : ymax) + 1;   /* signed: one extra bit */
    unsigned frames = nslides > 0 ? (unsigned)nslides : 1;
    if (frames > 0xFFFF) frames = 0xFFFF;

    size_t size = 8 + 17 + 4 + 5 + 2 * frames + 2 + 16;
    unsigned char *buf = calloc(size, 1);
    if (!buf) return 0;
    size_t n = 0;
    memcpy(buf, "FWS", 3); buf[3] = 6; n = 8;

    /* RECT: UB[5] nbits, then 4 x SB[nbits], padded to a byte */
    unsigned long long acc = 0; int accbits = 0;
    #define PUT(v, w) do { acc = (acc << (w)) | ((unsigned long long)(v) & ((1ull << (w)) - 1)); accbits += (w); \
                           while (accbits >= 8) { buf[n++] = (unsigned char)(acc >> (accbits - 8)); accbits -= 8; } } while (0)
    PUT(nb, 5); PUT(0, nb); PUT(xmax, nb); PUT(0, nb); PUT(ymax, nb);
    if (accbits) PUT(0, 8 - accbits);
    #undef PUT

    buf[n++] = 0; buf[n++] = 12;                                   /* frame rate 12.0 */
    buf[n++] = frames & 0xFF; buf[n++] = (frames >> 8) & 0xFF;     /* frame count */
    unsigned short h = (9 << 6) | 3;                               /* SetBackgroundColor */
    buf[n++] = h & 0xFF; buf[n++] = h >> 8; buf[n++] = 0xFF; buf[n++] = 0xFF; buf[n++] = 0xFF;
    for (unsigned f = 0; f < frames; f++) { buf[n++] = 1 << 6; buf[n++] = 0; }   /* ShowFrame */
    buf[n++] = 0; buf[n++] = 0;                                    /* End */
    buf[4] = n & 0xFF; buf[5] = (n >> 8) & 0xFF; buf[6] = (n >> 16) & 0xFF; buf[7] = (n >> 24) & 0xFF;

    char *path = slashes(filename);
    int ok = 0;
    FILE *f = path ? fopen(path, "wb") : NULL;
    if (f) { ok = fwrite(buf, 1, n, f) == n; ok = (fclose(f) == 0) && ok; }
    free(buf);
    begin(call); add(" file="); add_str(path); add(" size=%dx%d frames=%u bytes=%zu %s",
                                                   movie_w, movie_h, frames, n, ok ? "ok" : "FAILED");
    end();
    free(path);
    finished = 1;
    return ok;
}

EXPORT int CreateSWF(const char *filename) { return write_swf("CreateSWF", filename); }
/* The real CreateSWFEXE wraps the movie in a projector; the stand-in writes the same SWF bytes. */
EXPORT int CreateSWFEXE(const char *filename) { return write_swf("CreateSWFEXE", filename); }

/* ---- licensing: always refuses ---- */

EXPORT char *GenPID(const char *name, const char *email, const char *org, const char *version)
{
    (void)email; (void)org; (void)version;
    unsigned char r[8] = {0};
    FILE *f = fopen("/dev/urandom", "rb");
    if (!f || fread(r, 1, sizeof r, f) != sizeof r) {   /* fallback: still unpredictable enough */
        srand((unsigned)time(NULL) ^ (unsigned)getpid() ^ (unsigned)(size_t)r);
        for (int i = 0; i < 8; i++) r[i] = (unsigned char)rand();
    }
    if (f) fclose(f);
    char *pid = malloc(17);   /* freed by the runtime */
    if (!pid) return NULL;
    for (int i = 0; i < 8; i++) sprintf(pid + 2 * i, "%02X", r[i]);
    begin("GenPID"); add(" name="); add_str(name); add(" -> refused (random id)"); end();
    return pid;
}

EXPORT void DeleteRegistry(void) { begin("DeleteRegistry"); end(); }

/* ---- run a helper program (converter.exe) ---- */

EXPORT void Convert(const char *exename, const char *cmdline, const char *wd)
{
    char *exe = slashes(exename), *arg = slashes(cmdline), *dir = slashes(wd);
    int status = -1;
    if (exe) {
        pid_t pid = fork();
        if (pid == 0) {
            if (dir && *dir && chdir(dir) != 0) _exit(126);
            char *argv[] = { exe, arg, NULL };
            execv(exe, argv);
            _exit(127);
        }
        if (pid > 0) {
            int st;
            pid_t w;
            while ((w = waitpid(pid, &st, 0)) < 0 && errno == EINTR) ;
            if (w == pid) status = WIFEXITED(st) ? WEXITSTATUS(st) : 128 + WTERMSIG(st);
        }
    }
    begin("Convert"); add(" exe="); add_str(exe); add(" arg="); add_str(arg); add(" wd="); add_str(dir);
    add(" exit=%d", status); end();
    free(exe); free(arg); free(dir);
}
