/* Stand-in for the Windows DLL entry points the code imports (ntdll NtQueryInformationProcess,
   kernel32 IsProcessInJob, user32 GetSystemMetrics, GetWindowRect, GetForegroundWindow).
   Built with the machine's gcc at build time and mapped by Mono's <dllmap> in the
   assemblies' .config files, so the calls run unchanged on Linux. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>

/* PROCESS_BASIC_INFORMATION for class 0: the parent pid sits in the last-but-one field. */
int NtQueryInformationProcess(void *process, int infoClass, void *info, int length, int *returnLength)
{
    if (infoClass != 0 || length < (int)(6 * sizeof(void *)))
        return (int)0xC0000004; /* STATUS_INFO_LENGTH_MISMATCH */
    memset(info, 0, length);
    ((uintptr_t *)info)[4] = (uintptr_t)getpid();
    ((uintptr_t *)info)[5] = (uintptr_t)getppid();
    if (returnLength)
        *returnLength = (int)(6 * sizeof(void *));
    return 0;
}

/* No Windows job objects exist here: no process is in one. */
int IsProcessInJob(void *process, void *job, int *result)
{
    if (result)
        *result = 0;
    return 1;
}

/* No touch digitiser and no other metric is known: every metric reads 0. */
int GetSystemMetrics(int index)
{
    return 0;
}

/* There is no Windows desktop: no window is in the foreground, and none has a rectangle. */
void *GetForegroundWindow(void)
{
    return 0;
}

int GetWindowRect(void *window, int32_t *rect)
{
    if (rect)
        memset(rect, 0, 4 * sizeof(int32_t));
    return 0;
}
