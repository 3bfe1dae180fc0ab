/*
 * Stand-in for the modem-control lines of a serial GPS receiver's port.
 *
 * Preloaded (LD_PRELOAD) into a program that opens the GPS receiver stand-in's
 * pseudo-terminal with System.IO.Ports.SerialPort under Mono. Mono sets DTR and
 * RTS on every open through TIOCMGET/TIOCMBIS/TIOCMBIC, which a pseudo-terminal
 * answers with ENOTTY, so SerialPort.Open fails. For pseudo-terminal slaves only,
 * and only when the kernel refuses them, this library answers those four ioctls
 * from a register of modem lines (DSR, CTS and CD set, as a receiver that is
 * plugged in holds them). Every other call goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int (*real_ioctl)(int, unsigned long, ...);
static int modem_lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;

/* Unix98 pseudo-terminal slaves have the character majors 136 to 143. */
static int is_pty_slave(int fd)
{
    struct stat st;
    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode))
        return 0;
    return major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
    va_list ap;
    void *arg;
    int result, saved;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...)) dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || (errno != ENOTTY && errno != EINVAL) || arg == NULL)
        return result;

    saved = errno;
    if (!is_pty_slave(fd)) {
        errno = saved;
        return result;
    }

    switch (request) {
    case TIOCMGET:
        *(int *) arg = modem_lines;
        return 0;
    case TIOCMSET:
        modem_lines = *(int *) arg;
        return 0;
    case TIOCMBIS:
        modem_lines |= *(int *) arg;
        return 0;
    case TIOCMBIC:
        modem_lines &= ~*(int *) arg;
        return 0;
    default:
        errno = saved;
        return result;
    }
}
