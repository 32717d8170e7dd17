/* Stand-in for DriverUninstall.dll, the Windows library that removes a printer driver. Windows
 * printer drivers don't exist on this machine, so nothing is removed: UnInstallDriver answers -1
 * and the caller looks at the installed printers to tell the user the result. Built by
 * stubs/native/Native.targets. */

int UnInstallDriver(const char *printername)
{
    (void)printername;
    return -1;
}
