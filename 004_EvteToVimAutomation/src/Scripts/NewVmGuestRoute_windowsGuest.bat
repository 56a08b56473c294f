@echo off
rem Adds a persistent route to a Windows guest. Arguments: destination, netmask, gateway, interface index (empty: the one
rem the gateway is reached through). route prints "OK!" on success; anything else is what went wrong.
if "%~4"=="" (route -p add %~1 mask %~2 %~3) else (route -p add %~1 mask %~2 %~3 if %~4)
