@echo off
rem Removes a route of a Windows guest. Arguments: destination, netmask, gateway (empty: any), interface index, persistent.
rem route prints "OK!" on success; anything else is what went wrong.
if "%~3"=="" (route delete %~1 mask %~2) else (route delete %~1 mask %~2 %~3)
