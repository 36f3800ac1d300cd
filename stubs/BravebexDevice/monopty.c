/* Stands in for the modem-control lines of the scanning device's USB serial adapter. The device stand-in's
 * serial line is a pseudo-terminal, which has no such lines: TIOCMGET/TIOCMSET on it fail (ENOTTY), and
 * Mono 6.8 as packaged here lets SerialPort.Open fail on that. Preloaded into mono (LD_PRELOAD), this
 * answers those calls on a line without modem control as a serial adapter with all lines low would:
 * TIOCMGET reports no line set, setting lines succeeds. Every other ioctl goes to libc unchanged.
 * Build: gcc -shared -fPIC -o libmonopty.so monopty.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY)
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
            return 0;
        }
        if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
            return 0;
    }
    return rc;
}
