/*
 * Stand-in for a real serial (Bluetooth) device: a small LD_PRELOAD library
 * that lets a pseudo-terminal accept the modem-line requests (TIOCMGET,
 * TIOCMSET, TIOCMBIS, TIOCMBIC) that Mono's SerialPort makes for DtrEnable
 * and RtsEnable. A pseudo-terminal has no modem lines and refuses them; here
 * a refused request succeeds and reads back no lines set. Other requests and
 * real serial ports are left as they are.
 * Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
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
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
