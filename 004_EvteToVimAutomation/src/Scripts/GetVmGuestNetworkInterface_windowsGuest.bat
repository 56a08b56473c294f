@echo off
rem Lists the network interfaces of a Windows guest (those with IP enabled), one line each:
rem   Name=..;Description=..;IPAddress=..;SubnetMask=..;DefaultGateway=..;Mac=..;IPPolicy=Static|Dhcp;DnsPolicy=Static|Dhcp;
rem   [DnsServer=a[,b];]WinsPolicy=Static|Dhcp;[WinsServer=a[,b];]RouteInterfaceId=<interface index>;
rem DNS servers are static when the interface's NameServer registry value holds them.
powershell -NoProfile -NonInteractive -Command ^
 "Get-WmiObject Win32_NetworkAdapterConfiguration -Filter 'IPEnabled=True' | ForEach-Object {" ^
 " $nic = Get-WmiObject Win32_NetworkAdapter -Filter ('Index=' + $_.Index);" ^
 " $ns = (Get-ItemProperty ('HKLM:\SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\' + $_.SettingID) -ErrorAction SilentlyContinue).NameServer;" ^
 " $line = 'Name=' + $nic.NetConnectionID + ';Description=' + $_.Description + ';IPAddress=' + @($_.IPAddress)[0] + ';SubnetMask=' + @($_.IPSubnet)[0] + ';DefaultGateway=' + @($_.DefaultIPGateway)[0] + ';Mac=' + $_.MACAddress + ';';" ^
 " $line += 'IPPolicy=' + $(if ($_.DHCPEnabled) { 'Dhcp' } else { 'Static' }) + ';DnsPolicy=' + $(if ($ns) { 'Static' } else { 'Dhcp' }) + ';';" ^
 " if ($_.DNSServerSearchOrder) { $line += 'DnsServer=' + (@($_.DNSServerSearchOrder)[0..1] -join ',') + ';' }" ^
 " $line += 'WinsPolicy=' + $(if ($_.WINSPrimaryServer) { 'Static' } else { 'Dhcp' }) + ';';" ^
 " if ($_.WINSPrimaryServer) { $line += 'WinsServer=' + ((@($_.WINSPrimaryServer, $_.WINSSecondaryServer) | Where-Object { $_ }) -join ',') + ';' }" ^
 " $line + 'RouteInterfaceId=' + $_.InterfaceIndex + ';' }"
