@echo off
rem Lists the IPv4 routes of a Windows guest, one line each: Destination=..;Netmask=..;Gateway=..;Interface=<interface index>;Persistent=true|false;
rem A route is persistent when the guest keeps it in its persisted route table (route -p).
powershell -NoProfile -NonInteractive -Command ^
 "$kept = @(Get-WmiObject Win32_IP4PersistedRouteTable | ForEach-Object { $_.Destination + '/' + $_.Mask + '/' + $_.NextHop });" ^
 "Get-WmiObject Win32_IP4RouteTable | ForEach-Object { 'Destination=' + $_.Destination + ';Netmask=' + $_.Mask + ';Gateway=' + $_.NextHop + ';Interface=' + $_.InterfaceIndex + ';Persistent=' + ($kept -contains ($_.Destination + '/' + $_.Mask + '/' + $_.NextHop)).ToString().ToLower() + ';' }"
