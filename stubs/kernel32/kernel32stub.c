/* Stand-in for the three kernel32.dll calls of src/Program.cs under mono on Linux (App.config maps
 * dll "i:kernel32" to libkernel32stub.so). CreateMutex takes a machine-wide lock by name: flock on
 * /tmp/<name>.kernel32stub.lock, held until the process exits. If another process (or another handle)
 * holds it, the last error is 183 (ERROR_ALREADY_EXISTS), else 0: GetLastError gives it, and so does
 * Marshal.GetLastWin32Error (SetLastError=true), which mono reads from errno. ReleaseMutex returns 1.
 * Build: gcc -shared -fPIC -o libkernel32stub.so kernel32stub.c */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_ACCESS_DENIED 5
#define ERROR_ALREADY_EXISTS 183

static __thread int last_error;

/* name: UTF-8 (mono's marshalling of a C# string); attrs and initial_owner (a 4-byte BOOL) are ignored. */
void *CreateMutex(void *attrs, int initial_owner, const char *name)
{
    char path[300];
    size_t n = 0;
    int fd;
    (void)attrs;
    (void)initial_owner;
    last_error = 0;
    errno = 0;
    if (name == NULL || name[0] == '\0')
        return (void *)(intptr_t)1;                /* an unnamed mutex: private, never "already exists" */
    n = (size_t)snprintf(path, sizeof path, "/tmp/");
    for (; *name != '\0' && n < 200; name++)        /* keep [A-Za-z0-9._-], the rest becomes '_' */
    {
        char c = *name;
        int ok = (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '_';
        path[n++] = ok ? c : '_';
    }
    snprintf(path + n, sizeof path - n, ".kernel32stub.lock");
    fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0)
    {
        last_error = ERROR_ACCESS_DENIED;
        errno = last_error;
        return NULL;
    }
    if (flock(fd, LOCK_EX | LOCK_NB) != 0 && errno == EWOULDBLOCK)
        last_error = ERROR_ALREADY_EXISTS;
    errno = last_error;
    return (void *)(intptr_t)(fd + 1);
}


int GetLastError(void)
{
    return last_error;
}

int ReleaseMutex(void *handle)
{
    (void)handle;
    return 1;
}
