/* Part of the locker-board stand-in (stubs/board). Mono's SerialPort sets and reads the modem
 * lines (DTR, RTS) with ioctl when it opens a port, and a pseudo-terminal refuses those requests
 * with ENOTTY. Preloaded (LD_PRELOAD), this shim lets TIOCMBIS, TIOCMBIC, TIOCMGET and TIOCMSET
 * succeed where the terminal says ENOTTY; TIOCMGET then reads no line set. Every other request
 * goes through unchanged. Built by stubs/board/start.sh. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
