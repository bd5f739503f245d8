/* Stand-in for the Windows DLLs (kernel32, user32, advapi32, wtsapi32) whose functions the agent calls
 * through DllImport; Mono's dllmap (stubs/native/dllmap.config, copied beside each assembly as
 * <assembly>.config) points those DLL names at this library. Real work where POSIX does it
 * plainly: a process with a pipe on its standard output, INI files, dlopen, the host name; a fixed
 * harmless answer where only Windows has the thing (consoles, windows, named kernel objects,
 * account SIDs, device notifications).
 * Strings: Mono passes CharSet.Ansi/Auto strings as UTF-8 (the ...A names) and CharSet.Unicode
 * ones as UTF-16 (the ...W names); string functions are exported only under those names, as in
 * Windows, so that each import finds the variant of its own charset. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

typedef uint16_t WCHAR;
#define EXPORT __attribute__((visibility("default")))
#define ALIAS(name, target) EXPORT __typeof__(target) name __attribute__((alias(#target)))

/* ---- last error: GetLastError, and errno for imports with SetLastError = true ---- */
static __thread unsigned last_error;
static int fail(unsigned e) { last_error = e; errno = (int)e; return 0; }
static int ok(void) { last_error = 0; errno = 0; return 1; }
EXPORT unsigned GetLastError(void) { return last_error; }

/* ---- handles: a file descriptor, a child process, or a mutex of this process ---- */
enum { H_FILE = 1, H_PROCESS, H_MUTEX };
typedef struct { unsigned magic; int kind, fd, done; pid_t pid; unsigned code; int codefd; } handle;
#define MAGIC 0x57494e48u
static handle std_handles[3] = { { MAGIC, H_FILE, 0 }, { MAGIC, H_FILE, 1 }, { MAGIC, H_FILE, 2 } };

static handle *new_handle(int kind, int fd)
{
    handle *h = calloc(1, sizeof *h);
    h->magic = MAGIC; h->kind = kind; h->fd = fd; h->codefd = -1;
    return h;
}

static handle *get(void *p, int kind)
{
    handle *h = p;
    if (!h || h->magic != MAGIC || (kind && h->kind != kind)) { fail(6); return NULL; } /* ERROR_INVALID_HANDLE */
    return h;
}

EXPORT int CloseHandle(void *p)
{
    handle *h = get(p, 0);
    if (!h) return 0;
    if (h >= std_handles && h < std_handles + 3) return ok();
    if (h->fd >= 0) close(h->fd);
    if (h->codefd >= 0) close(h->codefd);
    h->magic = 0;
    free(h);
    return ok();
}

EXPORT void *GetStdHandle(unsigned which) /* STD_INPUT_HANDLE -10, OUTPUT -11, ERROR -12 */
{
    int i = -10 - (int)which;
    if (i < 0 || i > 2) { fail(6); return (void *)-1; }
    ok();
    return &std_handles[i];
}

typedef struct { unsigned nLength; void *lpSecurityDescriptor; int bInheritHandle; } SECURITY_ATTRIBUTES;

/* Both ends are close-on-exec; CreateProcess hands a child only what STARTUPINFO names. */
EXPORT int CreatePipe(void **read_end, void **write_end, SECURITY_ATTRIBUTES *sa, unsigned size)
{
    int fds[2];
    if (pipe2(fds, O_CLOEXEC) != 0) return fail(8); /* ERROR_NOT_ENOUGH_MEMORY */
    *read_end = new_handle(H_FILE, fds[0]);
    *write_end = new_handle(H_FILE, fds[1]);
    return ok();
}

EXPORT int ReadFile(void *p, void *buf, unsigned n, int *nread, intptr_t overlapped)
{
    handle *h = get(p, H_FILE);
    ssize_t r = -1;
    if (nread) *nread = 0;
    if (!h) return 0;
    while ((r = read(h->fd, buf, n)) < 0 && errno == EINTR) ;
    if (r < 0) return fail(30); /* ERROR_READ_FAULT */
    if (nread) *nread = (int)r;
    return ok(); /* end of data: TRUE with 0 bytes */
}

/* ---- strings ---- */
static char *w2u(const WCHAR *w) /* UTF-16 to a new UTF-8 string */
{
    size_t n = 0;
    char *s, *p;
    if (!w) return NULL;
    while (w[n]) n++;
    s = p = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 63)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | (c >> 6 & 63)); *p++ = (char)(0x80 | (c & 63)); }
        else { *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | (c >> 12 & 63)); *p++ = (char)(0x80 | (c >> 6 & 63)); *p++ = (char)(0x80 | (c & 63)); }
    }
    *p = 0;
    return s;
}

static unsigned u2w(const char *s, WCHAR *w, unsigned size) /* UTF-8 into size WCHARs; returns the length */
{
    const unsigned char *p = (const unsigned char *)s;
    unsigned n = 0;
    if (!size) return 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 63);
        if (c >= 0x10000) {
            if (n + 2 >= size) break;
            w[n++] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10));
            w[n++] = (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else {
            if (n + 1 >= size) break;
            w[n++] = (WCHAR)c;
        }
    }
    w[n] = 0;
    return n;
}

/* A Windows path as this system has it: '\' becomes '/', a drive letter ("C:") goes. */
static char *unix_path(char *s)
{
    for (char *p = s; *p; p++) if (*p == '\\') *p = '/';
    if (isalpha((unsigned char)s[0]) && s[1] == ':') memmove(s, s + 2, strlen(s + 2) + 1);
    return s;
}

/* ---- processes ---- */
typedef struct {
    unsigned cb; char *lpReserved, *lpDesktop, *lpTitle;
    unsigned dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
    uint16_t wShowWindow, cbReserved2; void *lpReserved2; void *hStdInput, *hStdOutput, *hStdError;
} STARTUPINFOA;
typedef struct { void *hProcess, *hThread; unsigned dwProcessId, dwThreadId; } PROCESS_INFORMATION;
#define STARTF_USESTDHANDLES 0x100

/* Splits a command line as Windows reads it: blanks part the arguments, double quotes group
 * (and are dropped), a backslash is an ordinary character (callers end folders with \"). */
static char **split(const char *s, char **buf)
{
    size_t n = 0, len = strlen(s);
    char **argv = calloc(len / 2 + 2, sizeof *argv), *out = *buf = malloc(len + 1);
    while (*s) {
        int quoted = 0;
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        argv[n++] = out;
        for (; *s && (quoted || (*s != ' ' && *s != '\t')); s++)
            if (*s == '"') quoted = !quoted; else *out++ = *s;
        *out++ = 0;
    }
    return argv;
}

/* The program of a command line: a path as it is, a bare name from the current folder or PATH. */
static char *find_program(const char *name)
{
    char *p = unix_path(strdup(name)), *path, *dir, buf[4096];
    if (strchr(p, '/') || access(p, F_OK) == 0) return p;
    path = strdup(getenv("PATH") ? getenv("PATH") : "");
    for (dir = strtok(path, ":"); dir; dir = strtok(NULL, ":")) {
        snprintf(buf, sizeof buf, "%s/%s", dir, p);
        if (access(buf, X_OK) == 0) { free(p); p = strdup(buf); break; }
    }
    free(path);
    return p;
}

static int is_assembly(const char *file) /* a PE file: here always a managed program */
{
    char mz[2] = { 0 };
    int fd = open(file, O_RDONLY);
    if (fd < 0) return 0;
    ssize_t r = read(fd, mz, 2);
    close(fd);
    return r == 2 && mz[0] == 'M' && mz[1] == 'Z';
}

/* A managed program runs under mono. Linux keeps 8 bits of an exit status, and Windows programs
 * return more (AmOperateCab's codes are 1001-9999): mono's child loads this library first
 * (LD_PRELOAD), and report_exit_code below hands the whole code back through a pipe. */
static int exit_code_fd = -1;
static void report_exit_code(void)
{
    int (*code)(void) = (int (*)(void))dlsym(RTLD_DEFAULT, "mono_environment_exitcode_get");
    if (code) { int c = code(); if (write(exit_code_fd, &c, sizeof c) < 0) { } }
}
__attribute__((constructor)) static void init(void)
{
    const char *fd = getenv("WIN32STUB_EXIT_CODE_FD");
    if (!fd) return;
    exit_code_fd = atoi(fd);
    unsetenv("WIN32STUB_EXIT_CODE_FD");
    unsetenv("LD_PRELOAD");
    fcntl(exit_code_fd, F_SETFD, FD_CLOEXEC);
    atexit(report_exit_code);
}

EXPORT int CreateProcessA(const char *app, const char *cmdline, void *pattr, void *tattr, int inherit,
                          unsigned flags, void *env, const char *curdir, STARTUPINFOA *si, PROCESS_INFORMATION *pi)
{
    char *buf, **argv = split(cmdline ? cmdline : "", &buf), **args = argv, *file, *dir;
    char preload[4200], codefd[32], **envp = environ;
    int std[3] = { -1, -1, -1 }, devnull = -1, codepipe[2] = { -1, -1 }, managed;
    Dl_info self;
    pid_t pid;

    file = find_program(app ? app : argv[0] ? argv[0] : "");
    if (!*file || access(file, F_OK) != 0) { free(file); free(buf); free(argv); return fail(2); } /* ERROR_FILE_NOT_FOUND */
    managed = is_assembly(file);
    dir = curdir ? unix_path(strdup(curdir)) : NULL;
    if (si && (si->dwFlags & STARTF_USESTDHANDLES)) { /* a handle left zero: nothing */
        void *h[3] = { si->hStdInput, si->hStdOutput, si->hStdError };
        for (int i = 0; i < 3; i++)
            if (h[i] && get(h[i], H_FILE)) std[i] = ((handle *)h[i])->fd;
            else std[i] = devnull >= 0 ? devnull : (devnull = open("/dev/null", O_RDWR | O_CLOEXEC));
    }
    if (managed) {
        size_t n = 0;
        while (environ[n]) n++;
        envp = calloc(n + 3, sizeof *envp);
        memcpy(envp, environ, n * sizeof *envp);
        dladdr((void *)CreateProcessA, &self);
        if (pipe2(codepipe, O_CLOEXEC | O_NONBLOCK) == 0) {
            snprintf(preload, sizeof preload, "LD_PRELOAD=%s", self.dli_fname);
            snprintf(codefd, sizeof codefd, "WIN32STUB_EXIT_CODE_FD=%d", codepipe[1]);
            envp[n++] = preload;
            envp[n++] = codefd;
        }
        args = calloc(strlen(cmdline ? cmdline : "") / 2 + 4, sizeof *args);
        args[0] = "mono";
        args[1] = file;
        for (int i = 1, j = 2; argv[0] && argv[i]; i++) args[j++] = argv[i];
    } else {
        argv[0] = file;
    }

    pid = fork();
    if (pid == 0) {
        for (int i = 0; i < 3; i++) if (std[i] >= 0) dup2(std[i], i);
        if (codepipe[1] >= 0) fcntl(codepipe[1], F_SETFD, 0);
        if (dir && chdir(dir) != 0) _exit(127);
        if (managed) execvpe("mono", args, envp); else execve(file, argv, envp);
        _exit(127);
    }
    if (devnull >= 0) close(devnull);
    if (codepipe[1] >= 0) close(codepipe[1]);
    if (managed) { free(args); free(envp); }
    free(buf); free(argv); free(file); free(dir);
    if (pid < 0) { if (codepipe[0] >= 0) close(codepipe[0]); return fail(8); }

    handle *proc = new_handle(H_PROCESS, -1), *thread = new_handle(H_PROCESS, -1);
    proc->pid = thread->pid = pid;
    proc->codefd = codepipe[0];
    thread->done = 1; /* the thread handle is only closed */
    pi->hProcess = proc; pi->hThread = thread;
    pi->dwProcessId = pi->dwThreadId = (unsigned)pid;
    return ok();
}

static int reap(handle *h, int options) /* 1 once the process has ended, its exit code kept */
{
    int status = 0, full;
    pid_t r;
    if (h->done) return 1;
    while ((r = waitpid(h->pid, &status, options)) < 0 && errno == EINTR) ;
    if (r == 0) return 0;
    h->done = 1;
    h->code = r < 0 ? 1 : WIFEXITED(status) ? (unsigned)WEXITSTATUS(status) : 128u + (unsigned)WTERMSIG(status);
    if (h->codefd >= 0 && read(h->codefd, &full, sizeof full) == (ssize_t)sizeof full) h->code = (unsigned)full;
    return 1;
}

EXPORT unsigned WaitForSingleObject(void *p, unsigned ms)
{
    handle *h = get(p, H_PROCESS);
    if (!h) return 0xFFFFFFFF; /* WAIT_FAILED */
    for (unsigned waited = 0; !reap(h, ms == 0xFFFFFFFF ? 0 : WNOHANG); waited += 10) { /* INFINITE: waitpid blocks */
        if (waited >= ms) return 0x102; /* WAIT_TIMEOUT */
        usleep(10000);
    }
    ok();
    return 0; /* WAIT_OBJECT_0 */
}

EXPORT int GetExitCodeProcess(void *p, unsigned *code)
{
    handle *h = get(p, H_PROCESS);
    if (!h) return 0;
    *code = reap(h, WNOHANG) ? h->code : 259; /* STILL_ACTIVE */
    return ok();
}

/* ---- sessions (wtsapi32): one user logged on at the console, session 1, whose token is a handle
 * of no file; a process started as that user runs as this one ---- */
EXPORT unsigned WTSGetActiveConsoleSessionId(void) { return 1; }
EXPORT int WTSQueryUserToken(unsigned session, void **token)
{
    if (session != 1) return fail(1008); /* ERROR_NO_TOKEN */
    *token = new_handle(H_FILE, -1);
    return ok();
}
EXPORT int CreateProcessAsUserA(void *token, const char *app, const char *cmdline, void *pattr, void *tattr, int inherit,
                                unsigned flags, void *env, const char *curdir, STARTUPINFOA *si, PROCESS_INFORMATION *pi)
{
    return get(token, H_FILE) ? CreateProcessA(app, cmdline, pattr, tattr, inherit, flags, env, curdir, si, pi) : 0;
}

/* ---- DLLs: the vendor DLLs are stand-ins built as ELF files under their Windows names ---- */
EXPORT void *LoadLibraryW(const WCHAR *name)
{
    char *file = unix_path(w2u(name)), local[4200];
    void *lib;
    if (!strchr(file, '/') && access(file, F_OK) == 0) { /* a bare name: beside the program, the current folder */
        snprintf(local, sizeof local, "./%s", file);
        lib = dlopen(local, RTLD_NOW);
    } else {
        lib = dlopen(file, RTLD_NOW);
    }
    free(file);
    if (!lib) { fail(126); return NULL; } /* ERROR_MOD_NOT_FOUND */
    ok();
    return lib;
}

EXPORT void *GetProcAddress(void *lib, const char *name)
{
    void *f = lib ? dlsym(lib, name) : NULL;
    if (!f) { fail(127); return NULL; } /* ERROR_PROC_NOT_FOUND */
    ok();
    return f;
}

EXPORT int FreeLibrary(void *lib) { return lib && dlclose(lib) == 0 ? ok() : fail(6); }

EXPORT void *GetModuleHandleW(const WCHAR *name) /* NULL: the program itself */
{
    char *file = name ? unix_path(w2u(name)) : NULL;
    void *lib = dlopen(file, RTLD_NOW | (file ? RTLD_NOLOAD : 0));
    free(file);
    if (!lib) { fail(126); return NULL; }
    dlclose(lib); /* no reference is kept, as in Windows */
    ok();
    return lib;
}

/* ---- INI files ---- */
static int ini_line(char *line, char *name, size_t size) /* 1: [section], 2: key=value, 0: other */
{
    char *s = line, *e;
    while (isspace((unsigned char)*s)) s++;
    if (*s == '[' && (e = strchr(s, ']'))) { snprintf(name, size, "%.*s", (int)(e - s - 1), s + 1); return 1; }
    if (!(e = strchr(s, '=')) || *s == ';') return 0;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    snprintf(name, size, "%.*s", (int)(e - s), s);
    return 2;
}

static char **ini_read(const char *file, int *count)
{
    FILE *f = fopen(file, "r");
    char **lines = NULL, *line = NULL;
    size_t cap = 0;
    ssize_t len;
    *count = 0;
    if (!f) return NULL;
    while ((len = getline(&line, &cap, f)) >= 0) {
        while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r')) line[--len] = 0;
        if (*count == 0 && strncmp(line, "\xEF\xBB\xBF", 3) == 0) memmove(line, line + 3, (size_t)len - 2);
        lines = realloc(lines, (size_t)(*count + 1) * sizeof *lines);
        lines[(*count)++] = strdup(line);
    }
    free(line);
    fclose(f);
    return lines;
}

static void ini_free(char **lines, int count) { for (int i = 0; i < count; i++) free(lines[i]); free(lines); }

/* The value of key in section (trimmed, outer quotes dropped), or the default, in size bytes. */
static unsigned ini_get(const char *section, const char *key, const char *def, char *out, unsigned size, char *file)
{
    int count, in = 0;
    char **lines = ini_read(unix_path(file), &count), name[1024], *value = NULL;
    size_t n;
    for (int i = 0; i < count && !value; i++) {
        int kind = ini_line(lines[i], name, sizeof name);
        if (kind == 1) in = strcasecmp(name, section) == 0;
        else if (kind == 2 && in && strcasecmp(name, key) == 0) value = strchr(lines[i], '=') + 1;
    }
    if (!value) value = (char *)(def ? def : "");
    else while (isspace((unsigned char)*value)) value++;
    n = strlen(value);
    while (n > 0 && isspace((unsigned char)value[n - 1])) n--;
    if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) { value++; n -= 2; }
    if (size == 0) n = 0;
    else { if (n > size - 1) n = size - 1; memcpy(out, value, n); out[n] = 0; }
    ini_free(lines, count);
    ok();
    return (unsigned)n;
}

/* key NULL removes the section, value NULL the key; otherwise key=value is set. */
static int ini_put(const char *section, const char *key, const char *value, char *file)
{
    int count, sec = -1, end, hit = -1;
    char **lines = ini_read(unix_path(file), &count), name[1024];
    FILE *f;
    if (!section) { ini_free(lines, count); return ok(); }
    end = count;
    for (int i = 0; i < count; i++) {
        int kind = ini_line(lines[i], name, sizeof name);
        if (kind == 1 && sec >= 0) { end = i; break; }
        if (kind == 1 && strcasecmp(name, section) == 0) sec = i;
        else if (kind == 2 && sec >= 0 && key && hit < 0 && strcasecmp(name, key) == 0) hit = i;
    }
    if (!(f = fopen(file, "w"))) { ini_free(lines, count); return fail(3); } /* ERROR_PATH_NOT_FOUND */
    for (int i = 0; i < count; i++) {
        if (sec >= 0 && !key && i >= sec && i < end) continue;
        if (i == hit) { if (value) fprintf(f, "%s=%s\r\n", key, value); continue; }
        fprintf(f, "%s\r\n", lines[i]);
        if (i == end - 1 && sec >= 0 && hit < 0 && key && value) fprintf(f, "%s=%s\r\n", key, value);
    }
    if (sec < 0 && key && value) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(f);
    ini_free(lines, count);
    return ok();
}

EXPORT unsigned GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *out, unsigned size, const char *file)
{
    char *path = strdup(file);
    unsigned n = ini_get(section ? section : "", key ? key : "", def, out, size, path);
    free(path);
    return n;
}

EXPORT unsigned GetPrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *def, WCHAR *out, unsigned size, const WCHAR *file)
{
    char *s = w2u(section), *k = w2u(key), *d = w2u(def), *path = w2u(file), *buf = malloc((size_t)size * 4 + 1);
    ini_get(s ? s : "", k ? k : "", d, buf, size * 4 + 1, path);
    unsigned n = u2w(buf, out, size);
    free(s); free(k); free(d); free(path); free(buf);
    return n;
}

EXPORT int WritePrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *value, const WCHAR *file)
{
    char *s = w2u(section), *k = w2u(key), *v = w2u(value), *path = w2u(file);
    int r = ini_put(s, k, v, path);
    free(s); free(k); free(v); free(path);
    return r;
}

/* ---- the machine ---- */
EXPORT int GetComputerNameExW(int format, WCHAR *out, unsigned *size) /* every format: the host name */
{
    char host[256] = "";
    gethostname(host, sizeof host - 1);
    if (*size < strlen(host) + 1) { *size = (unsigned)strlen(host) + 1; return fail(234); } /* ERROR_MORE_DATA */
    *size = u2w(host, out, *size);
    return ok();
}

EXPORT int GetSystemDefaultLCID(void) /* en-US; ja-JP where the locale is Japanese */
{
    const char *lang = getenv("LC_ALL") && *getenv("LC_ALL") ? getenv("LC_ALL") : getenv("LANG");
    return lang && strncmp(lang, "ja", 2) == 0 ? 0x0411 : 0x0409;
}

EXPORT unsigned SetThreadExecutionState(unsigned flags) /* nothing sleeps here; the state is kept */
{
    static unsigned state = 0x80000000u; /* ES_CONTINUOUS */
    unsigned previous = state;
    if (flags & 0x80000000u) state = flags;
    ok();
    return previous;
}

/* ---- consoles, windows, named objects: Windows alone has them ---- */
EXPORT int AttachConsole(unsigned pid) { return fail(6); } /* no parent console to attach to */
EXPORT int AllocConsole(void) { return ok(); }            /* standard output is there already */
EXPORT int FreeConsole(void) { return ok(); }
EXPORT int SetProcessShutdownParameters(unsigned level, unsigned flags) { return ok(); }

/* Named mutexes and events of other processes (Mono keeps its own within a process) and shared
 * memory of other programs are never found; a mutex made here belongs to this process. */
static void *open_named(unsigned access, int inherit, const void *name) { fail(2); return NULL; } /* ERROR_FILE_NOT_FOUND */
ALIAS(OpenMutexW, open_named);
ALIAS(OpenEventW, open_named);
ALIAS(OpenFileMappingW, open_named);
EXPORT int SetEvent(void *event) { return fail(6); }
EXPORT void *CreateMutexW(void *attributes, int owned, const WCHAR *name) { ok(); return new_handle(H_MUTEX, -1); }
EXPORT int ReleaseMutex(void *mutex) { return get(mutex, H_MUTEX) ? ok() : 0; }
EXPORT void *LocalFree(void *mem) { free(mem); return NULL; }

static void *find_window(const void *cls, const void *title) { ok(); return NULL; } /* no windows of other programs */
ALIAS(FindWindowA, find_window);
ALIAS(FindWindowW, find_window);
EXPORT int SetForegroundWindow(void *window) { return 0; }
EXPORT intptr_t SendMessageTimeoutW(void *window, unsigned msg, uintptr_t wparam, void *lparam, unsigned flags, unsigned timeout, int *result)
{
    if (result) *result = 0;
    return fail(1400); /* ERROR_INVALID_WINDOW_HANDLE */
}
EXPORT void *RegisterDeviceNotificationW(void *recipient, void *filter, int flags) { fail(120); return NULL; } /* no device messages come */

/* ---- account SIDs: the string form is kept as the SID; the well-known group "Everyone" ---- */
EXPORT int ConvertStringSidToSidA(const char *text, void **sid)
{
    if (!text || strncmp(text, "S-1-", 4) != 0 || strspn(text + 4, "0123456789-") != strlen(text + 4)) return fail(1337); /* ERROR_INVALID_SID */
    *sid = strdup(text); /* freed with LocalFree */
    return ok();
}

EXPORT int LookupAccountSidA(const char *system, void *sid, char *name, unsigned *name_len, char *domain, unsigned *domain_len, int *use)
{
    if (!sid || strcmp(sid, "S-1-1-0") != 0) return fail(1332); /* ERROR_NONE_MAPPED */
    if (*name_len < sizeof "Everyone" || *domain_len < 1) { *name_len = sizeof "Everyone"; *domain_len = 1; return fail(122); }
    strcpy(name, "Everyone"); *name_len = sizeof "Everyone" - 1;
    *domain = 0; *domain_len = 0;
    *use = 5; /* SidTypeWellKnownGroup */
    return ok();
}
