/*
 * Glue for running the program against the stand-in radio (stubs/radio.py) under Mono.
 * Mono's SerialPort.Open() sets DTR through the modem-line ioctls, which the kernel refuses on a
 * pseudo-terminal with ENOTTY, so Open throws "Inappropriate ioctl for device". Preloaded with
 * LD_PRELOAD, this wraps ioctl: when one of those calls fails with ENOTTY it reports success (and
 * no modem lines set for TIOCMGET); every other call is the real ioctl's.
 * Build: gcc -shared -fPIC -o stubs/ptyfix.so stubs/ptyfix.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (real_ioctl == NULL)
    {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
        }
        return 0;
    }
    return result;
}
