# The module that starts the cmdlets in PowerShell 7 (which loads no snap-ins).
@{
    ModuleVersion     = '1.0.0'
    GUID              = '5d0b7c2e-8f3a-4c1e-9a6b-2f4e7d1c0a93'
    Description       = 'Cmdlets that manage a Vim server, a CI cloud server, licence data and image builder depots.'
    PowerShellVersion = '7.6'
    NestedModules     = @('EvteTo.VimAutomation.ViCore.Cmdlets.dll', 'EvteTo.VimAutomation.Cloud.Commands.dll',
                          'EvteTo.VimAutomation.License.dll', 'EvteTo.ImageBuilder.Commands.dll')
    FormatsToProcess  = @('EvteTo.VimAutomation.Format.ps1xml', 'EvteTo.VimAutomation.Cloud.Format.ps1xml')
    CmdletsToExport   = '*'
}
