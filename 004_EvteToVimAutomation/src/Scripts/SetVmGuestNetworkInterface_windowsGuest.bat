@echo off
rem Sets the settings of a network interface of a Windows guest with netsh.
rem Arguments: interface name, IP policy (static|dhcp|empty: kept), IP, netmask, gateway, DNS policy (static|dhcp|empty:
rem kept), DNS server 1, DNS server 2, WINS policy (static|dhcp|empty: kept), WINS server 1, WINS server 2.
rem netsh prints "Ok." for each change; anything else it prints is what went wrong.
set name=%~1
set ippolicy=%~2
set ip=%~3
set mask=%~4
set gw=%~5
set dnspolicy=%~6
set dns1=%~7
set dns2=%~8
set winspolicy=%~9
shift
shift
set wins1=%~8
set wins2=%~9
if "%gw%"=="" set gw=none
if /i "%ippolicy%"=="dhcp" netsh interface ip set address name="%name%" source=dhcp
if /i "%ippolicy%"=="static" netsh interface ip set address name="%name%" source=static addr=%ip% mask=%mask% gateway=%gw% gwmetric=1
if /i "%dnspolicy%"=="dhcp" netsh interface ip set dns name="%name%" source=dhcp
if /i "%dnspolicy%"=="static" netsh interface ip set dns name="%name%" source=static addr=%dns1% register=primary
if /i "%dnspolicy%"=="static" if not "%dns2%"=="" netsh interface ip add dns name="%name%" addr=%dns2% index=2
if /i "%winspolicy%"=="dhcp" netsh interface ip set wins name="%name%" source=dhcp
if /i "%winspolicy%"=="static" netsh interface ip set wins name="%name%" source=static addr=%wins1%
if /i "%winspolicy%"=="static" if not "%wins2%"=="" netsh interface ip add wins name="%name%" addr=%wins2% index=2
