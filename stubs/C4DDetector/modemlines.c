/* Part of the stand-in C4D detector's serial line, loaded into the program with LD_PRELOAD.
 * A pseudo-terminal has no modem lines, so it refuses the ioctls that Mono's SerialPort uses to
 * set and read DTR, RTS and the other lines, and the port cannot open. Where the real call fails
 * for one of those four, this answers as a UART would: setting succeeds and DSR, CTS and CD read
 * as on. Every other call is passed on untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
        return 0;
    }
    return result;
}
