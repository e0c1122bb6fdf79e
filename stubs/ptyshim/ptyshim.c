/* Stand-in for a real serial port's modem-control lines, for Mono's SerialPort on a pty
   (a virtual port pair). Loaded with LD_PRELOAD: when the real ioctl fails with ENOTTY,
   TIOCMGET (reporting no lines), TIOCMSET, TIOCMBIS and TIOCMBIC succeed, so setting DTR and
   RTS on a pty no longer stops Open, and so do TIOCGSERIAL (reporting zeros) and TIOCSSERIAL,
   which Mono asks for a baud rate outside the standard list (1000000). Every other call goes
   through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC
            || request == TIOCGSERIAL || request == TIOCSSERIAL))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        if (request == TIOCGSERIAL && arg)
            memset(arg, 0, sizeof(struct serial_struct));
        errno = 0;
        return 0;
    }
    return result;
}
