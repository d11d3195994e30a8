/*
 * Stand-in for a serial cable's modem lines, for LD_PRELOAD together with the board's stand-in
 * (board.py). Mono's SerialPort.Open sets DTR and RTS through TIOCMGET and TIOCMSET, which a
 * pseudo-terminal refuses with ENOTTY; here those calls, and TIOCMBIS and TIOCMBIC, succeed
 * instead (TIOCMGET reporting no lines set). Every other call goes to the real ioctl.
 */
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
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
