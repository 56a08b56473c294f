/*
 * Runs the cloud commands end to end inside a module host against a CI server, checking each
 * command's output objects and error text. CloudJobFixture writes a temporary two-VM OVF package,
 * starts the server with fixed provider VDCs, external networks and pools, and connects once.
 * xUnit shares that one fixture, and its single connection, across every test of CloudJobTests.
 * Each test creates its objects under its own name prefix, so leftovers from one test never match
 * another test's wildcards. CloudVimJobTests uses its own host and connects to a Vim server first,
 * so the CI server can be started with that server's uuid and datastores.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>One CI server stand-in (with two provider VDCs, external networks and network pools) and one connected session for the cloud tests.</summary>
    public sealed class CloudJobFixture : IDisposable
    {
        /// <summary>
        /// Created before Host and disposed after it, so the session can still be closed against a
        /// running server.
        /// </summary>
        public StandIn Server { get; }
        /// <summary>
        /// One host and session serve every test in the class; xUnit runs the tests of one class
        /// one after another, so they never run scripts on it at the same time.
        /// </summary>
        public ModuleHost Host { get; }

        /// <summary>An OVF package of two VMs (2 CPUs/1 GB, 1 CPU/512 MB), each with a NIC on net0, and one disk file.</summary>
        public string Ovf { get; }

        /// <summary>
        /// The OVF and its disk must exist before any test imports them, and the server must run
        /// before Connect-CIServer. The server is started with port 0, so the real port is read
        /// back from Server.Url.
        /// </summary>
        public CloudJobFixture()
        {
            // A GUID-named folder gives each fixture its own files; Dispose deletes the folder
            // with everything in it.
            string dir = Path.Combine(Path.GetTempPath(), "cloudjobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The disk holds 800 characters, matching the size the OVF's References entry declares
            // for disk1.vmdk.
            File.WriteAllText(Path.Combine(dir, "disk1.vmdk"), new string('d', 800));
            Ovf = Path.Combine(dir, "tpl.ovf");
            // Each VM's three rasd items carry its CPU count, its memory in MB and a NIC
            // connection to net0. The VMs test reads these back as 2/1024 and 1/512, and net0
            // shows up in every vApp made from this package.
            File.WriteAllText(Ovf, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Envelope xmlns=""http://schemas.dmtf.org/ovf/envelope/1"" xmlns:rasd=""http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData"">
  <References><File href=""disk1.vmdk"" id=""file1"" size=""800""/></References>
  <NetworkSection><Info>nets</Info><Network name=""net0""><Description>n</Description></Network></NetworkSection>
  <VirtualSystemCollection id=""app"">
    <VirtualSystem id=""vm1""><Name>vm1</Name><VirtualHardwareSection><Info>hw</Info>
      <Item><rasd:ResourceType>3</rasd:ResourceType><rasd:VirtualQuantity>2</rasd:VirtualQuantity></Item>
      <Item><rasd:ResourceType>4</rasd:ResourceType><rasd:VirtualQuantity>1024</rasd:VirtualQuantity></Item>
      <Item><rasd:ResourceType>10</rasd:ResourceType><rasd:Connection>net0</rasd:Connection></Item></VirtualHardwareSection></VirtualSystem>
    <VirtualSystem id=""vm2""><Name>vm2</Name><VirtualHardwareSection><Info>hw</Info>
      <Item><rasd:ResourceType>3</rasd:ResourceType><rasd:VirtualQuantity>1</rasd:VirtualQuantity></Item>
      <Item><rasd:ResourceType>4</rasd:ResourceType><rasd:VirtualQuantity>512</rasd:VirtualQuantity></Item>
      <Item><rasd:ResourceType>10</rasd:ResourceType><rasd:Connection>net0</rasd:Connection></Item></VirtualHardwareSection></VirtualSystem>
  </VirtualSystemCollection>
</Envelope>");
            // Two of each provider VDC, external network and network pool give the listing
            // commands more than one result, so name order can be checked.
            Server = new StandIn("CIServer", "--port 0 --user admin --password secret --provider-vdc pvdc1 --provider-vdc pvdc2 --external-network ext1 --external-network ext2 --network-pool pool1 --network-pool pool2 --vim-server vc-cloudjobs");
            Host = new ModuleHost();
            // Set on the host before Connect-CIServer runs, so the connect below already sees this
            // answer.
            Host.Host.Answer = "Accept Once";
            // The session opened here is the first default CI server; later tests reuse its port
            // through $global:DefaultCIServers[0] to log in as org users.
            Host.Run($"Connect-CIServer 127.0.0.1 -Port {new Uri(Server.Url).Port} -User admin -Password secret | Out-Null");
        }

        public void Dispose()
        {
            // The out overload collects errors instead of throwing, so a failed disconnect cannot
            // stop the host, server and folder from being cleaned up. It runs first because it
            // needs both the host and the live server.
            Host.Run("Disconnect-CIServer * -Confirm:$false", out _);
            Host.Dispose();
            Server.Dispose();
            // Recursive delete, because the folder holds both the OVF and the disk file.
            Directory.Delete(Path.GetDirectoryName(Ovf), true);
        }
    }

    /// <summary>Cloud search, orgs, VDCs, networks, catalogs, vApps, their VMs, users and access rules against the CI server stand-in; each test makes objects of its own names.</summary>
    public class CloudJobTests : IClassFixture<CloudJobFixture>
    {
        private readonly ModuleHost _host;
        private readonly string _ovf;

        /// <summary>
        /// Keeps only the host and the OVF path; tests reach the server only through the session
        /// the fixture opened.
        /// </summary>
        public CloudJobTests(CloudJobFixture fixture)
        {
            _host = fixture.Host;
            _ovf = fixture.Ovf;
        }

        /// <summary>An org with a pay-as-you-go VDC and a catalog (made through the org's view: no command makes catalogs).</summary>
        private void OrgWithVdcAndCatalog(string name)
        {
            // Names are derived from the argument: "j54" gives VDC j54vdc and catalog j54cat,
            // which callers then use by name. The VDC is pay-as-you-go on pvdc1 and has no network
            // pool.
            _host.Run($"New-Org -Name {name} -FullName {name} | Out-Null; New-OrgVdc -Name {name}vdc -Org {name} -ProviderVdc pvdc1 -AllocationModelPayAsYouGo -VMCpuCoreMHz 1000 | Out-Null");
            // CreateCatalog is called on the view Get-CIView returns for the piped org; the new
            // catalog object only needs its name set.
            _host.Run($"$c = New-Object EvteTo.VimAutomation.Cloud.Views.AdminCatalog; $c.Name = '{name}cat'; (Get-Org {name} | Get-CIView).CreateCatalog($c) | Out-Null");
        }

        /// <summary>
        /// Runs one script and turns each output object into a string, in output order, so
        /// assertions compare plain string arrays.
        /// </summary>
        private string[] Names(string script) => _host.Run(script).Select(o => o.ToString()).ToArray();

        /// <summary>
        /// Runs a script that is expected to fail and returns the text of its error. Assert.Single
        /// fails the test on zero errors or on more than one, so a script that half succeeds is
        /// caught too.
        /// </summary>
        private string Error(string script)
        {
            _host.Run(script, out var errors);
            return Assert.Single(errors).ToString();
        }

        /// <summary>
        /// Query and view lookups on the fixture's session, then on a second server, to check that
        /// -Server, Id and Href reach the right connection.
        /// </summary>
        [Fact]
        public void SearchCloudAndGetCIView()
        {
            // A wildcard name matches two roles that begin with "vApp", and they come back sorted
            // by name.
            Assert.Equal(new[] { "vApp Author", "vApp User" }, Names("Search-Cloud Role -Name 'vApp*' | ForEach-Object Name"));
            // Filters use '==' for equality; both provider VDCs are enabled.
            Assert.Equal(new[] { "pvdc1", "pvdc2" }, Names("Search-Cloud ProviderVdc -Filter 'isEnabled==true' | ForEach-Object Name"));
            // Three properties of pvdc1 are joined with colons, so one assertion checks the
            // datastore count, CPU limit and memory limit together.
            Assert.Equal(new[] { "1:24000:65536" }, Names("Search-Cloud ProviderVdc -Name pvdc1 | ForEach-Object { \"$($_.NumberOfDatastores):$($_.CpuLimitMhz):$($_.MemoryLimitMB)\" }"));
            // A wildcard inside a filter value matches names that begin with C; Get-CIView keeps
            // the order and names of the results piped to it.
            Assert.Equal(new[] { "Catalog Author", "Console Access Only" }, Names("Search-Cloud Role -Filter 'name==C*' | Get-CIView | ForEach-Object Name"));
            // The org Id is a colon-separated urn whose last part is the object id, and the admin
            // view's Href ends with that same id under /api/admin/org/.
            Assert.EndsWith("/api/admin/org/" + Names("(Get-Org System).Id")[0].Split(':').Last(),
                Names("Get-CIView -Id (Get-Org System).Id -ViewLevel Admin | ForEach-Object Href")[0]);
            // A single '=' is not a filter operator, so the query is refused.
            Assert.Contains("Bad filter", Error("Search-Cloud Organization -Filter 'name=bad'"));
            // A second server without provider VDCs is connected beside the fixture's session.
            using (var second = new StandIn("CIServer", "--port 0 --user admin --password secret"))
            {
                _host.Run($"$s2 = Connect-CIServer localhost -Port {new Uri(second.Url).Port} -User admin -Password secret");
                // The Id and the Href of the second server's System org each resolve to a view,
                // one result per value passed to -Id.
                Assert.Equal(new[] { "System", "System" }, Names("$o = Get-Org System -Server $s2; Get-CIView -Id $o.Id, $o.Href | ForEach-Object Name"));
                // Without -Server, an ID that is not found returns an error rather than empty
                // output.
                Assert.Contains("No object with ID", Error("Get-CIView -Id urn:vcloud:org:00000000-0000-0000-0000-000000000001"));
                // Disconnected inside the using block, so the session closes before the second
                // server is disposed.
                _host.Run("Disconnect-CIServer $s2 -Confirm:$false");
            }
        }
        [Fact]
        public void Orgs()
        {
            // Two orgs share the j50 prefix, so one wildcard returns both, ordered by name.
            _host.Run("New-Org -Name j50a -FullName 'J50 A' -Description first; New-Org -Name j50b -FullName 'J50 B'");
            Assert.Equal(new[] { "J50 A", "J50 B" }, Names("Get-Org j50* | ForEach-Object FullName"));
            // Set-Org takes both orgs from the pipeline and returns each changed org, showing both
            // the disabled state and the new full name.
            Assert.Equal(new[] { "False:chg", "False:chg" },
                Names("Get-Org j50a, j50b | Set-Org -FullName chg -Enabled:$false | ForEach-Object { \"$($_.Enabled):$($_.FullName)\" }"));
            // Org names must be unique: a second j50a fails even with a different full name.
            Assert.Contains("DUPLICATE_NAME", Error("New-Org -Name j50a -FullName again"));
            // After both orgs are removed, asking for one by its exact name is an error, not an
            // empty result.
            _host.Run("Get-Org j50a, j50b | Remove-Org -Confirm:$false");
            Assert.Contains("'j50a' was not found", Error("Get-Org j50a"));
        }

        [Fact]
        public void OrgVdcsProviderVdcsAndDatastores()
        {
            _host.Run("New-Org -Name j51 -FullName J51 | Out-Null");
            // Only j51a names a network pool, so j51b's pool field prints empty in the listing
            // below.
            _host.Run("New-OrgVdc -Name j51a -Org j51 -ProviderVdc pvdc1 -AllocationModelPayAsYouGo -VMCpuCoreMHz 1000 -NetworkPool pool1 | Out-Null");
            // The allocation-pool model takes CPU, memory and storage sizes. Its 2 GHz CPU
            // allocation is what pvdc2 reports as allocated.
            _host.Run("New-OrgVdc -Name j51b -Org j51 -ProviderVdc pvdc2 -AllocationModelAllocationPool -CpuAllocationGHz 2 -MemoryAllocationGB 4 -StorageAllocationGB 100 | Out-Null");
            Assert.Equal(new[] { "j51a:pvdc1:pool1", "j51b:pvdc2:" }, Names("Get-OrgVdc -Org j51 | ForEach-Object { \"$($_.Name):$($_.ProviderVdc.Name):$($_.NetworkPool.Name)\" }"));
            // pvdc2 backs only j51b, so its allocated CPU equals j51b's 2 GHz.
            Assert.Equal("2", Names("(Get-ProviderVdc pvdc2).CpuAllocatedGHz")[0]);
            // Each provider VDC comes with one datastore named after it.
            Assert.Equal(new[] { "pvdc1-datastore", "pvdc2-datastore" }, Names("Get-ProviderVdc | Get-CIDatastore | ForEach-Object Name"));
            // The user gets no role. It is used only to log in to org j51 and list that org's
            // VDCs.
            _host.Run("$u = New-Object EvteTo.VimAutomation.Cloud.Views.User; $u.Name = 'j51u'; $u.Password = 'pw'; $u.IsEnabled = $true; (Get-Org j51 | Get-CIView).CreateUser($u) | Out-Null");
            // The second session reuses the fixture's port and logs in as the org user, and it
            // must see both VDCs Ready. It is disconnected in the same script.
            Assert.Equal(new[] { "j51a:Ready", "j51b:Ready" }, Names("$s = Connect-CIServer 127.0.0.1 -Port $global:DefaultCIServers[0].Port -Org j51 -User j51u -Password pw; Get-OrgVdc -Server $s | ForEach-Object { \"$($_.Name):$($_.Status)\" }; Disconnect-CIServer $s -Confirm:$false"));
            // Set-OrgVdc applies both changes to every piped VDC.
            Assert.Equal(new[] { "False:20", "False:20" }, Names("Get-OrgVdc -Org j51 | Set-OrgVdc -Enabled:$false -VMMaxCount 20 | ForEach-Object { \"$($_.Enabled):$($_.VMMaxCount)\" }"));
            // $null clears the network pool, while $null for -StorageAllocationGB on the next line
            // is refused.
            Assert.Equal(new[] { "True" }, Names("Get-OrgVdc j51a | Set-OrgVdc -NetworkPool $null | Out-Null; $null -eq (Get-OrgVdc j51a).NetworkPool"));
            Assert.Contains("Invalid value \"$null\" for parameter \"StorageAllocationGB\"", Error("Get-OrgVdc j51b | Set-OrgVdc -StorageAllocationGB $null"));
            // A negative CPU allocation is refused with its own message.
            Assert.Contains("The CPU allocation is not valid", Error("New-OrgVdc -Name j51c -Org j51 -ProviderVdc pvdc1 -AllocationModelReservationPool -CpuAllocationGHz -1 -MemoryAllocationGB 4 -StorageAllocationGB 10"));
            _host.Run("Get-OrgVdc -Org j51 | Remove-OrgVdc -Confirm:$false");
            Assert.Empty(_host.Run("Get-OrgVdc -Org j51"));
            // Removing the VDCs releases their allocation, so pvdc2 drops from 2 to 0.
            Assert.Equal("0", Names("(Get-ProviderVdc pvdc2).CpuAllocatedGHz")[0]);
        }
        [Fact]
        public void ExternalNetworksPoolsAndOrgNetworks()
        {
            // Both configured external networks and network pools are listed in name order.
            Assert.Equal(new[] { "ext1", "ext2" }, Names("Get-ExternalNetwork | ForEach-Object Name"));
            Assert.Equal(new[] { "pool1", "pool2" }, Names("Get-NetworkPool | ForEach-Object Name"));
            _host.Run("New-Org -Name j52 -FullName J52 | Out-Null");
            // A direct org network takes no pool, so it does not change pool1's usage read next.
            _host.Run("New-OrgNetwork -Name j52d -Org j52 -Direct -ExternalNetwork ext1 | Out-Null");
            // The count is read before the isolated network is added, so the later check is
            // relative and holds no matter what else already uses pool1.
            int used = int.Parse(Names("(Get-NetworkPool pool1).UsedNetworksCount")[0]);
            // This network takes one network from pool1, and its static range lies inside the
            // subnet of its gateway and netmask.
            _host.Run("New-OrgNetwork -Name j52i -Org j52 -Internal -NetworkPool pool1 -Gateway 10.0.0.1 -Netmask 255.255.255.0 -StaticIPPool '10.0.0.10-10.0.0.20' | Out-Null");
            // The routed network draws from pool2, so pool1's count grows by exactly one.
            _host.Run("New-OrgNetwork -Name j52r -Org j52 -Routed -ExternalNetwork ext2 -NetworkPool pool2 -Gateway 10.1.0.1 -Netmask 255.255.0.0 | Out-Null");
            // The same settings with a static range outside the subnet are refused.
            Assert.Contains("not in the subnet", Error("New-OrgNetwork -Name j52x -Org j52 -Internal -NetworkPool pool1 -Gateway 10.0.0.1 -Netmask 255.255.255.0 -StaticIPPool '10.9.0.10-10.9.0.20'"));
            // An internal network is reported as Isolated and has no external network, hence the
            // empty last field.
            Assert.Equal(new[] { "j52d:Direct:ext1", "j52i:Isolated:", "j52r:Routed:ext2" },
                Names("Get-OrgNetwork -Org j52 | ForEach-Object { \"$($_.Name):$($_.NetworkType):$($_.ExternalNetwork.Name)\" }"));
            // Worked example: if pool1 had 3 networks in use before, it now shows 4, with 1000 in
            // total.
            Assert.Equal(new[] { (used + 1).ToString(), "1000" }, Names("Get-NetworkPool pool1 | ForEach-Object { $_.UsedNetworksCount; $_.TotalNetworksCount }"));
            // VMs of two vApps on the direct network draw addresses of ext1.
            int ips = int.Parse(Names("(Get-ExternalNetwork ext1).UsedIpCount")[0]);
            // The VDC and template made here give vApps whose two VMs each have an adapter on
            // net0.
            _host.Run($"New-OrgVdc -Name j52vdc -Org j52 -ProviderVdc pvdc1 -AllocationModelPayAsYouGo -VMCpuCoreMHz 1000 | Out-Null; Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j52vdc -Name j52t | Out-Null");
            // Each of the two vApps gets a direct vApp network on j52d. Both of its VMs' adapters
            // are then moved to that network with pool addressing, so their addresses come from
            // ext1.
            _host.Run("foreach ($a in 'j52a', 'j52b') { New-CIVApp -Name $a -VAppTemplate j52t -OrgVdc j52vdc | Out-Null; $n = Get-CIVApp $a | New-CIVAppNetwork -Direct -ParentOrgNetwork j52d; Get-CIVM -VApp $a | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork $n -IPAddressAllocationMode Pool -Confirm:$false | Out-Null }");
            // Two vApps times two VMs makes four adapters, so ext1's used count rises by 4.
            // Sorting the addresses with -Unique still leaves four, so no address was handed out
            // twice.
            Assert.Equal(new[] { (ips + 4).ToString(), "4" }, Names("(Get-ExternalNetwork ext1).UsedIpCount; (Get-CIVApp j52a, j52b | Get-CIVM | Get-CINetworkAdapter | Sort-Object IPAddress -Unique).Count"));
            _host.Run("Get-CIVApp j52a, j52b | Remove-CIVApp -Confirm:$false");
            Assert.Equal(new[] { "j52i:chg", "j52r:chg" }, Names("Get-OrgNetwork j52i, j52r | Set-OrgNetwork -Description chg | ForEach-Object { \"$($_.Name):$($_.Description)\" }"));
            // A routed network accepts a DNS change, and the returned object carries the new
            // value.
            Assert.Equal("8.8.8.8", Names("Get-OrgNetwork j52r | Set-OrgNetwork -PrimaryDns 8.8.8.8 | ForEach-Object PrimaryDns")[0]);
            // A static range outside the routed network's subnet is refused on update, just as on
            // creation.
            Assert.Contains("not in the subnet", Error("Get-OrgNetwork j52r | Set-OrgNetwork -StaticIPPool '10.9.0.1-10.9.0.2'"));
            Assert.Equal("8.8.4.4", Names("Get-OrgNetwork j52i | Set-OrgNetwork -PrimaryDns 8.8.4.4 | ForEach-Object PrimaryDns")[0]);
            // A direct network has no DNS or IP pool settings of its own, so the change is refused
            // and the message names the network.
            Assert.Contains("DNS and IP pool settings are not applicable on direct organization network 'j52d'", Error("Get-OrgNetwork j52d | Set-OrgNetwork -PrimaryDns 8.8.4.4"));
            _host.Run("Get-OrgNetwork -Org j52 | Remove-OrgNetwork -Confirm:$false");
            Assert.Empty(_host.Run("Get-OrgNetwork -Org j52"));
        }
        [Fact]
        public void CatalogsTemplatesAndMedia()
        {
            OrgWithVdcAndCatalog("j54");
            // Only this import names the catalog, so j54t1 is listed in j54cat and j54t2 shows an
            // empty catalog field.
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j54vdc -Name j54t1 -Catalog j54cat | Out-Null");
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j54vdc -Name j54t2 | Out-Null");
            Assert.Equal(new[] { "j54t1:Resolved:j54cat", "j54t2:Resolved:" }, Names("Get-CIVAppTemplate j54* | ForEach-Object { \"$($_.Name):$($_.Status):$($_.Catalog.Name)\" }"));
            // At this point the catalog holds one template; j54cap is added to it later.
            Assert.Equal(new[] { "j54cat:1" }, Names("Get-Catalog j54cat | ForEach-Object { \"$($_.Name):$($_.VAppTemplateCount)\" }"));
            Assert.Equal(new[] { "d2", "d2" }, Names("Get-CIVAppTemplate j54t1, j54t2 | Set-CIVAppTemplate -Description d2 | ForEach-Object Description"));
            // A vApp made from j54t1 is piped straight into New-CIVAppTemplate, which captures it
            // as a new catalog template that is customized on instantiation.
            _host.Run("New-CIVApp -Name j54app -VAppTemplate j54t1 -OrgVdc j54vdc | New-CIVAppTemplate -Name j54cap -OrgVdc j54vdc -Catalog j54cat -CustomizeOnInstantiate | Out-Null");
            // The captured template reports True, while the imported one keeps False.
            Assert.Equal(new[] { "j54cap:j54cat:True", "j54t1:j54cat:False" }, Names("Get-CIVAppTemplate j54cap, j54t1 | ForEach-Object { \"$($_.Name):$($_.Catalog.Name):$($_.CustomizeOnInstantiate)\" }"));
            // The admin session made all three j54 templates so far, so -Owner admin returns them;
            // Where-Object narrows the result to this test's names.
            Assert.Equal(new[] { "j54cap", "j54t1", "j54t2" }, Names("Get-CIVAppTemplate -Owner admin | Where-Object Name -like j54* | Sort-Object Name | ForEach-Object Name"));
            // Media are made through the VDC view. ImageType 'iso' and 'floppy' read back as the
            // Iso and Floppy media types.
            _host.Run("$vdc = Get-OrgVdc j54vdc | Get-CIView; foreach ($n in 'j54iso', 'j54flp') { $m = New-Object EvteTo.VimAutomation.Cloud.Views.Media; $m.Name = $n; $m.ImageType = $(if ($n -eq 'j54iso') { 'iso' } else { 'floppy' }); $m.Size = 1024; $vdc.CreateMedia($m) | Out-Null }");
            Assert.Equal(new[] { "j54flp:Floppy", "j54iso:Iso" }, Names("Get-Media j54* | Sort-Object Name | ForEach-Object { \"$($_.Name):$($_.MediaType)\" }"));
            // UploadVAppTemplate only creates the template entry, which stays Unresolved until
            // Import-CIVAppTemplate -ResumeUpload supplies the OVF and returns it Resolved.
            Assert.Equal(new[] { "Unresolved", "Resolved" }, Names("$p = New-Object EvteTo.VimAutomation.Cloud.Views.UploadVAppTemplateParams; $p.Name = 'j54up'; (Get-OrgVdc j54vdc | Get-CIView).UploadVAppTemplate($p) | Out-Null; " +
                $"(Get-CIVAppTemplate j54up).Status; (Get-CIVAppTemplate j54up | Import-CIVAppTemplate -ResumeUpload -SourcePath '{_ovf}').Status"));
            // A source path that does not exist fails with a not-found error.
            Assert.Contains("was not found", Error($"Import-CIVAppTemplate -SourcePath '{_ovf}.none' -OrgVdc j54vdc -Name j54t3"));
            // j54t1 is kept, so the final listing shows that removal touched only the named
            // templates.
            _host.Run("Get-CIVAppTemplate j54t2, j54cap, j54up | Remove-CIVAppTemplate -Confirm:$false");
            Assert.Equal(new[] { "j54t1" }, Names("Get-CIVAppTemplate j54* | ForEach-Object Name"));
        }

        [Fact]
        public void VApps()
        {
            OrgWithVdcAndCatalog("j55");
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j55vdc -Name j55t | Out-Null");
            // Unlike the other org users, this one gets the vApp Author role through a reference
            // to that role's Href. It is used for the session at the end of this test, which
            // creates a vApp.
            _host.Run("$u = New-Object EvteTo.VimAutomation.Cloud.Views.User; $u.Name = 'j55u'; $u.Password = 'pw'; $u.IsEnabled = $true; $u.Role = New-Object EvteTo.VimAutomation.Cloud.Views.Reference; $u.Role.Href = (Get-CIRole 'vApp Author').Href; (Get-Org j55 | Get-CIView).CreateUser($u) | Out-Null");
            // j55a is made from the template with a 3-day storage lease. j55b is copied from j55a
            // and gets no lease, so its lease days print empty.
            _host.Run("New-CIVApp -Name j55a -VAppTemplate j55t -OrgVdc j55vdc -StorageLease ([TimeSpan]::FromDays(3)) | Out-Null; New-CIVApp -Name j55b -VApp j55a -OrgVdc j55vdc | Out-Null");
            Assert.Equal(new[] { "j55a:PoweredOff:3", "j55b:PoweredOff:" }, Names("Get-CIVApp j55* | ForEach-Object { \"$($_.Name):$($_.Status):$($_.StorageLease.Days)\" }"));
            // Both vApps are owned by the user of the fixture's session.
            Assert.Equal(new[] { "j55a:admin", "j55b:admin" }, Names("Get-CIVApp j55* | ForEach-Object { \"$($_.Name):$($_.Owner)\" }"));
            Assert.Equal(new[] { "chg", "chg" }, Names("Get-CIVApp j55a, j55b | Set-CIVApp -Description chg | ForEach-Object Description"));
            // With no -Name, the direct vApp network takes the parent org network's name, so
            // -OrgNetwork j55n finds only j55a.
            Assert.Equal(new[] { "j55a" }, Names("New-OrgNetwork -Name j55n -Org j55 -Direct -ExternalNetwork ext1 | Out-Null; Get-CIVApp j55a | New-CIVAppNetwork -Direct -ParentOrgNetwork j55n | Out-Null; Get-CIVApp -OrgNetwork j55n | ForEach-Object Name"));
            // j55d is copied from j55a after j55a's adapters use pool addressing. Two VMs in each
            // of two vApps give four adapters, and four distinct addresses show the copy got its
            // own.
            Assert.Equal(new[] { "4" }, Names("Get-CIVM -VApp j55a | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork j55n -IPAddressAllocationMode Pool -Confirm:$false | Out-Null; New-CIVApp -Name j55d -VApp j55a -OrgVdc j55vdc | Out-Null; (Get-CIVApp j55a, j55d | Get-CIVM | Get-CINetworkAdapter | Sort-Object IPAddress -Unique).Count"));
            Assert.Equal(new[] { "PoweredOn", "PoweredOn" }, Names("Get-CIVApp j55a, j55b | Start-CIVApp -Confirm:$false | ForEach-Object Status"));
            // The guest restart and the hard restart are chained in one pipeline, and the vApp
            // ends PoweredOn.
            Assert.Equal(new[] { "PoweredOn" }, Names("Get-CIVApp j55a | Restart-CIVAppGuest -Confirm:$false | Restart-CIVApp -Confirm:$false | ForEach-Object Status"));
            Assert.Equal(new[] { "Suspended" }, Names("Get-CIVApp j55a | Suspend-CIVApp -Confirm:$false | ForEach-Object Status"));
            // A suspended vApp counts as not deployed, so Stop-CIVApp is refused.
            Assert.Contains("not deployed", Error("Get-CIVApp j55a | Stop-CIVApp -Confirm:$false"));
            // j55b is shut down through its guest. Discarding j55a's suspended state leaves it
            // PoweredOff.
            Assert.Equal(new[] { "PoweredOff", "PoweredOff" }, Names("Get-CIVApp j55b | Stop-CIVAppGuest -Confirm:$false | ForEach-Object Status; Get-CIVApp j55a | Set-CIVApp -DiscardSuspendedState | ForEach-Object Status"));
            // Once powered off, j55b is also not deployed, so a hard stop fails the same way.
            Assert.Contains("not deployed", Error("Get-CIVApp j55b | Stop-CIVApp -Confirm:$false"));
            // Default start rules follow VM order: vm1 in group 0 and vm2 in group 1, both set to
            // power on.
            Assert.Equal(new[] { "vm1:0:PowerOn", "vm2:1:PowerOn" }, Names("Get-CIVApp j55a | Get-CIVAppStartRule | ForEach-Object { \"$($_.VMName):$($_.Group):$($_.StartAction)\" }"));
            // Rules piped from Get-CIVAppStartRule are all changed by one Set-CIVAppStartRule.
            _host.Run("Get-CIVApp j55a | Get-CIVAppStartRule | Set-CIVAppStartRule -Group 3 -StopAction GuestShutdown | Out-Null");
            Assert.Equal(new[] { "vm1:3:GuestShutdown", "vm2:3:GuestShutdown" }, Names("Get-CIVApp j55a | Get-CIVAppStartRule | ForEach-Object { \"$($_.VMName):$($_.Group):$($_.StopAction)\" }"));
            // With vm2's start action set to None, starting the vApp powers on only vm1.
            Assert.Equal(new[] { "vm1:PoweredOn", "vm2:PoweredOff" }, Names("Get-CIVApp j55a | Get-CIVAppStartRule | Where-Object VMName -eq vm2 | Set-CIVAppStartRule -StartAction None | Out-Null; Get-CIVApp j55a | Start-CIVApp -Confirm:$false | Get-CIVM | ForEach-Object { $_.Name + ':' + $_.Status }; Get-CIVApp j55a | Stop-CIVApp -Confirm:$false | Out-Null"));
            // -RunAsync returns a task; Wait-Task blocks until the task ends and then yields the
            // created vApp.
            Assert.Equal(new[] { "j55w" }, Names("New-CIVApp -Name j55w -VAppTemplate j55t -OrgVdc j55vdc -RunAsync | Wait-Task | ForEach-Object Name"));
            // A task that succeeded reports 100 percent complete.
            Assert.Equal(new[] { "100" }, Names("Get-Task | Where-Object State -eq Success | Select-Object -First 1 | ForEach-Object PercentComplete"));
            _host.Run("Get-CIVApp j55a, j55b, j55d, j55w | Remove-CIVApp -Confirm:$false");
            Assert.Contains("'j55a' was not found", Error("Get-CIVApp j55a"));
            // The org user's own session creates j55c, which -Owner then finds under that user's
            // name. Its start rules can be edited in that session, and both VMs come back in group
            // 2.
            Assert.Equal(new[] { "j55c", "vm1:2", "vm2:2" }, Names("$s = Connect-CIServer 127.0.0.1 -Port $global:DefaultCIServers[0].Port -Org j55 -User j55u -Password pw; New-CIVApp -Name j55c -VAppTemplate j55t -OrgVdc j55vdc -Server $s | Out-Null; Get-CIVApp -Owner j55u -Server $s | ForEach-Object Name; " +
                "Get-CIVApp j55c -Server $s | Get-CIVAppStartRule | Set-CIVAppStartRule -Group 2 | ForEach-Object { $_.VMName + ':' + $_.Group }; Disconnect-CIServer $s -Confirm:$false"));
        }
        [Fact]
        public void VAppNetworks()
        {
            OrgWithVdcAndCatalog("j56");
            // A routed org network on ext2 and pool2 is the parent of both a direct and a routed
            // vApp network below.
            _host.Run("New-OrgNetwork -Name j56org -Org j56 -Routed -ExternalNetwork ext2 -NetworkPool pool2 -Gateway 10.1.0.1 -Netmask 255.255.0.0 | Out-Null");
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j56vdc -Name j56t | Out-Null; New-CIVApp -Name j56app -VAppTemplate j56t -OrgVdc j56vdc | Out-Null");
            // With no -Name, this vApp network is named j56org after its parent and is connected
            // Direct.
            _host.Run("Get-CIVApp j56app | New-CIVAppNetwork -Direct -ParentOrgNetwork j56org | Out-Null");
            _host.Run("New-OrgNetwork -Name j56d -Org j56 -Direct -ExternalNetwork ext2 | Out-Null; New-CIVAppNetwork -VApp j56app -Direct -ParentOrgNetwork j56d | Out-Null");
            // The DNS printed for the direct network is not set in this test; it is whatever the
            // network receives from its parent side.
            Assert.Equal(new[] { "j56d:x:172.16.2.1" }, Names("Get-CIVAppNetwork j56d | Set-CIVAppNetwork -Description x | ForEach-Object { \"$($_.Name):$($_.Description):$($_.PrimaryDns)\" }"));
            // A routed vApp network has its own gateway and static pool and connects out through
            // j56org.
            _host.Run("New-CIVAppNetwork -VApp j56app -Routed -Name j56r -ParentOrgNetwork j56org -Gateway 192.168.5.1 -Netmask 255.255.255.0 -StaticIPPool '192.168.5.10-192.168.5.20' | Out-Null");
            Assert.Equal(new[] { "Routed" }, Names("(Get-CIVAppNetwork j56r).ParentOrgNetwork.NetworkType"));
            // All four vApp networks, sorted: the two direct ones show their parent's gateway, the
            // routed one keeps its own, and net0 from the OVF is Isolated with no gateway.
            Assert.Equal(new[] { "j56d:Direct:172.16.2.1", "j56org:Direct:10.1.0.1", "j56r:Routed:192.168.5.1", "net0:Isolated:" },
                Names("Get-CIVAppNetwork -VApp j56app | Sort-Object Name | ForEach-Object { \"$($_.Name):$($_.ConnectionType):$($_.Gateway)\" }"));
            Assert.Equal(new[] { "j56r:chg:8.8.8.8" }, Names("Get-CIVAppNetwork j56r | Set-CIVAppNetwork -Description chg -PrimaryDns 8.8.8.8 | ForEach-Object { \"$($_.Name):$($_.Description):$($_.PrimaryDns)\" }"));
            // Fencing cannot be turned on for a routed vApp network. The message uses typographic
            // quotes, so the assertion must match them exactly.
            Assert.Contains("‘Fenced’ must be disabled when the vApp network is routed", Error("Get-CIVAppNetwork j56r | Set-CIVAppNetwork -Fenced $true"));
            Assert.Equal(new[] { "False:False" }, Names("Get-CIVAppNetwork j56r | Set-CIVAppNetwork -NatEnabled $false -FirewallEnabled $false | ForEach-Object { \"$($_.NatEnabled):$($_.FirewallEnabled)\" }"));
            // Piping an org network lists the vApp networks with it as parent: j56org directly and
            // j56r through routing. j56d has another parent.
            Assert.Equal(new[] { "j56org", "j56r" }, Names("Get-OrgNetwork j56org | Get-CIVAppNetwork | Sort-Object Name | ForEach-Object Name"));
            // A second j56r in the same vApp is refused, even with a different gateway.
            Assert.Contains("already exists", Error("New-CIVAppNetwork -VApp j56app -Routed -Name j56r -Gateway 10.9.0.1 -Netmask 255.255.0.0"));
            // net0 still carries the VMs' adapters, so it cannot be removed, while the three
            // networks removed next have none.
            Assert.Contains("in use by VM", Error("Get-CIVAppNetwork net0 -VApp j56app | Remove-CIVAppNetwork -Confirm:$false"));
            _host.Run("Get-CIVAppNetwork j56org, j56r, j56d | Remove-CIVAppNetwork -Confirm:$false");
            Assert.Equal(new[] { "net0" }, Names("Get-CIVAppNetwork -VApp j56app | ForEach-Object Name"));
            // The out overload is used so the error can be read; the message names the vApp that
            // was not found.
            _host.Run("New-CIVAppNetwork -VApp nosuchvapp -Direct -ParentOrgNetwork j56d", out var noVApp);
            Assert.Contains("Could not find CIVApp with name 'nosuchvapp'", noVApp[0].ToString());
        }

        [Fact]
        public void VMsAndNetworkAdapters()
        {
            OrgWithVdcAndCatalog("j57");
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j57vdc -Name j57t | Out-Null; New-CIVApp -Name j57app -VAppTemplate j57t -OrgVdc j57vdc | Out-Null");
            // CPU count and memory per VM come from the OVF's hardware items.
            Assert.Equal(new[] { "vm1:2:1024", "vm2:1:512" }, Names("Get-CIVM -VApp j57app | ForEach-Object { \"$($_.Name):$($_.CpuCount):$($_.MemoryMB)\" }"));
            Assert.Equal(new[] { "PoweredOn", "PoweredOn" }, Names("Get-CIVM -VApp j57app | Start-CIVM -Confirm:$false | ForEach-Object Status"));
            // -Name picks one VM, so only vm1 is suspended.
            Assert.Equal(new[] { "Suspended" }, Names("Get-CIVM -VApp j57app -Name vm1 | Suspend-CIVM -Confirm:$false | ForEach-Object Status"));
            // vm1 is started again first, because both VMs then go through a hard restart followed
            // by a guest restart.
            Assert.Equal(new[] { "PoweredOn", "PoweredOn" }, Names("Get-CIVM -VApp j57app -Name vm1 | Start-CIVM -Confirm:$false | Out-Null; Get-CIVM -VApp j57app | Restart-CIVM -Confirm:$false | Restart-CIVMGuest -Confirm:$false | ForEach-Object Status"));
            // vm1 stops through its guest and vm2 by a hard stop. A second hard stop on vm2 then
            // fails because it is not deployed.
            Assert.Equal(new[] { "PoweredOff", "PoweredOff" }, Names("Get-CIVM -VApp j57app -Name vm1 | Stop-CIVMGuest -Confirm:$false | ForEach-Object Status; Get-CIVM -VApp j57app -Name vm2 | Stop-CIVM -Confirm:$false | ForEach-Object Status"));
            Assert.Contains("not deployed", Error("Get-CIVM -VApp j57app -Name vm2 | Stop-CIVM -Confirm:$false"));
            _host.Run("Get-CIVApp j57app | New-CIVAppNetwork -Routed -Name j57r -Gateway 10.7.0.1 -Netmask 255.255.255.0 -StaticIPPool '10.7.0.10-10.7.0.20' | Out-Null");
            // Before any change, both adapters are on the OVF's net0 with DHCP addressing.
            Assert.Equal(new[] { "vm1:net0:Dhcp", "vm2:net0:Dhcp" }, Names("Get-CIVM -VApp j57app | Get-CINetworkAdapter | ForEach-Object { \"$($_.VM.Name):$($_.VAppNetwork.Name):$($_.IPAddressAllocationMode)\" }"));
            // Pool addressing hands out the static range in order: vm1 gets the first address and
            // vm2 the second.
            Assert.Equal(new[] { "vm1:j57r:10.7.0.10", "vm2:j57r:10.7.0.11" },
                Names("Get-CIVM -VApp j57app | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork j57r -IPAddressAllocationMode Pool -Confirm:$false | ForEach-Object { \"$($_.VM.Name):$($_.VAppNetwork.Name):$($_.IPAddress)\" }"));
            // Each VM's single adapter is its primary one.
            Assert.Equal(new[] { "vm1:True", "vm2:True" }, Names("Get-CIVAppNetwork j57r | Get-CINetworkAdapter | ForEach-Object { \"$($_.VM.Name):$($_.Primary)\" }"));
            // vm1 goes to a manual address and then back to Pool, and it ends on the first pool
            // address, the one it held before.
            Assert.Equal(new[] { "Pool:10.7.0.10" }, Names("Get-CIVM -VApp j57app -Name vm1 | Get-CINetworkAdapter | Set-CINetworkAdapter -IPAddressAllocationMode Manual -IPAddress 10.7.0.50 -Confirm:$false | Set-CINetworkAdapter -IPAddressAllocationMode Pool -Confirm:$false | ForEach-Object { \"$($_.IPAddressAllocationMode):$($_.IPAddress)\" }"));
            // vm2's network connection section is edited through its view: a second connection at
            // index 1 in POOL mode is appended and sent with UpdateServerData. Index 0 keeps the
            // second address, and index 1 takes the third.
            Assert.Equal(new[] { "0:10.7.0.11", "1:10.7.0.12" }, Names("$s = (Get-CIVM -VApp j57app -Name vm2 | Get-CIView).GetNetworkConnectionSection(); $n = New-Object EvteTo.VimAutomation.Cloud.Views.NetworkConnection; $n.Network = 'j57r'; $n.NetworkConnectionIndex = 1; $n.IsConnected = $true; $n.IpAddressAllocationMode = 'POOL'; $s.NetworkConnection += $n; $s.UpdateServerData(); " +
                "Get-CIVM -VApp j57app -Name vm2 | Get-CINetworkAdapter | ForEach-Object { \"$($_.Index):$($_.IPAddress)\" }"));
            // A manual address outside j57r's subnet is refused, and the message names the
            // network.
            Assert.Contains("not in the subnet of network j57r", Error("Get-CIVM -VApp j57app -Name vm2 | Get-CINetworkAdapter | Where-Object Index -eq 0 | Set-CINetworkAdapter -IPAddressAllocationMode Manual -IPAddress 9.9.9.9 -Confirm:$false"));
            Assert.Contains("Could not find CIVAppNetwork with name 'nosuch'", Error("Get-CIVM -VApp j57app -Name vm1 | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork nosuch -Confirm:$false"));
            // A $null network disconnects the adapter: no vApp network, mode None and no address,
            // hence the empty first and last fields.
            Assert.Equal(new[] { ":None:" }, Names("Get-CIVM -VApp j57app -Name vm1 | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork $null -Confirm:$false | ForEach-Object { \"$($_.VAppNetwork.Name):$($_.IPAddressAllocationMode):$($_.IPAddress)\" }"));
        }
        [Fact]
        public void UsersRolesAndAccessControlRules()
        {
            OrgWithVdcAndCatalog("j53");
            // No command makes users: they are made through the org's view.
            _host.Run("$org = Get-Org j53 | Get-CIView; foreach ($n in 'j53alice', 'j53bob') { $u = New-Object EvteTo.VimAutomation.Cloud.Views.User; $u.Name = $n; $u.FullName = \"$n full\"; $u.Password = 'pw'; $u.IsEnabled = $true; $org.CreateUser($u) | Out-Null }");
            // FullName was set to the name plus " full", and each user reports org j53.
            Assert.Equal(new[] { "j53alice:j53:j53alice full", "j53bob:j53:j53bob full" }, Names("Get-CIUser -Org j53 | ForEach-Object { \"$($_.Name):$($_.Org.Name):$($_.FullName)\" }"));
            // -Role and a name pattern combine, returning only the j53 users that have that role.
            Assert.Equal(new[] { "j53alice", "j53bob" }, Names("Get-CIUser -Role 'vApp User' j53* | ForEach-Object Name"));
            Assert.Equal(new[] { "vApp User", "vApp User" }, Names("Get-CIUser j53alice, j53bob | Get-CIRole | ForEach-Object Name"));
            // In a session as the first user, Get-CIUser returns only that user, with a stored VM
            // quota of 0. Get-CIRole in that session lists as many roles as a role search does.
            Assert.Equal(new[] { "j53alice:0", "vApp User", "True" }, Names("$s = Connect-CIServer 127.0.0.1 -Port $global:DefaultCIServers[0].Port -Org j53 -User j53alice -Password pw; Get-CIUser -Server $s | ForEach-Object { \"$($_.Name):$($_.StoredVMQuota)\" }; " +
                "Get-CIUser -Server $s | Get-CIRole -Server $s | ForEach-Object Name; @(Get-CIRole -Server $s).Count -eq @(Search-Cloud Role -Server $s).Count; Disconnect-CIServer $s -Confirm:$false"));
            // The built-in vApp roles are not read-only.
            Assert.Equal(new[] { "vApp Author:False", "vApp User:False" }, Names("Get-CIRole 'vApp*' | ForEach-Object { \"$($_.Name):$($_.ReadOnly)\" }"));
            _host.Run($"Import-CIVAppTemplate -SourcePath '{_ovf}' -OrgVdc j53vdc -Name j53t | Out-Null; New-CIVApp -Name j53app -VAppTemplate j53t -OrgVdc j53vdc | Out-Null");
            // Two user rules with different levels are put on the vApp; the catalog gets one rule
            // for everyone in the org instead.
            _host.Run("New-CIAccessControlRule -Entity j53app -User j53alice -AccessLevel ReadWrite -Confirm:$false | Out-Null; New-CIAccessControlRule -Entity j53app -User j53bob -AccessLevel Read -Confirm:$false | Out-Null");
            _host.Run("New-CIAccessControlRule -Entity j53cat -EveryoneInOrg -AccessLevel Read -Confirm:$false | Out-Null");
            // Without -User or -EveryoneInOrg, the User parameter is required, so the command
            // errors on it.
            Assert.Contains("mandatory parameter User", Error("New-CIAccessControlRule -Entity j53app -AccessLevel Read -Confirm:$false"));
            Assert.Equal(new[] { "j53alice:ReadWrite", "j53bob:Read" }, Names("Get-CIAccessControlRule -Entity j53app | ForEach-Object { \"$($_.User.Name):$($_.AccessLevel)\" }"));
            // A rule for everyone in the org marks the catalog as shared.
            Assert.Equal(new[] { "True" }, Names("(Get-Catalog j53cat).Shared"));
            // Where a user rule reports a user's name, this rule reports the org's name.
            Assert.Equal(new[] { "j53:Read" }, Names("Get-CIAccessControlRule -Entity j53cat | ForEach-Object { \"$($_.User.Name):$($_.AccessLevel)\" }"));
            // One pipeline raises both of the vApp's rules to FullControl.
            Assert.Equal(new[] { "FullControl", "FullControl" }, Names("Get-CIAccessControlRule -Entity j53app | Set-CIAccessControlRule -AccessLevel FullControl -Confirm:$false | ForEach-Object AccessLevel"));
            // An unknown user name is an error, not an empty result.
            Assert.Contains("Could not find CIObject with name 'nosuch'", Error("Get-CIAccessControlRule -Entity j53app -User nosuch"));
            // Removes one user rule from the vApp and the org-wide rule from the catalog, leaving
            // only the second user's rule.
            _host.Run("Get-CIAccessControlRule -Entity j53app -User j53alice | Remove-CIAccessControlRule -Confirm:$false; Get-CIAccessControlRule -Entity j53cat | Remove-CIAccessControlRule -Confirm:$false");
            Assert.Equal(new[] { "j53bob" }, Names("Get-CIAccessControlRule -Entity j53app | ForEach-Object { $_.User.Name }"));
            Assert.Empty(_host.Run("Get-CIAccessControlRule -Entity j53cat"));
        }
    }
}

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>The cloud commands that reach a Vim server: a CI stand-in told of the in-process Vim server (its instance uuid) and of its datastore names.</summary>
    public class CloudVimJobTests
    {
        [Fact]
        public void ImportVMsAndAddDatastoresFromTheVimServer()
        {
            // Uses its own host rather than the class fixture, because the CI server here can only
            // be started once the Vim server's objects exist.
            using var host = new ModuleHost();
            host.Host.Answer = "Accept Once";
            // Connects to a Vim server by name and creates a datacenter in the root folder to hold
            // a host.
            host.Run("Connect-VIServer vc-cloudvim -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            // Two VMs on one host are the sources for the vApp and template imports.
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force; New-VM -Name cvm1 -VMHost $h | Out-Null; New-VM -Name cvm2 -VMHost $h | Out-Null");
            // The Vim server's instance uuid is passed to the CI server below in the --vim-server
            // argument.
            string uuid = host.Run("$global:DefaultVIServer.InstanceUuid")[0].ToString();
            // Each datastore becomes one quoted --vim-object argument of the form "<Id after its
            // first hyphen>=<name>", and all of them are joined by spaces into one string.
            string datastores = string.Join(" ", host.Run("Get-Datastore | ForEach-Object { '--vim-object \"' + $_.Id.Split('-', 2)[1] + '=' + $_.Name + '\"' }").Select(o => o.ToString()));
            // Declared after host, so with using var it is disposed before the host when the
            // method ends.
            using var server = new StandIn("CIServer", $"--port 0 --user admin --password secret --provider-vdc pvdc1 --vim-server vc-cloudvim={uuid} {datastores}");
            host.Run($"Connect-CIServer 127.0.0.1 -Port {new Uri(server.Url).Port} -User admin -Password secret | Out-Null");
            host.Run("New-Org -Name vo -FullName VO | Out-Null; New-OrgVdc -Name vovdc -Org vo -ProviderVdc pvdc1 -AllocationModelPayAsYouGo -VMCpuCoreMHz 1000 | Out-Null");

            // cvm1 is imported under the name va1, while cvm2 with no -Name keeps its VM name.
            // Each vApp holds one VM named after its source, and sorting puts cvm2 before va1.
            Assert.Equal(new[] { "cvm2:cvm2", "va1:cvm1" }, host.Run("Get-VM cvm1 | Import-CIVApp -OrgVdc vovdc -Name va1 -Confirm:$false | Out-Null; Get-VM cvm2 | Import-CIVApp -OrgVdc vovdc -Confirm:$false | Out-Null; Get-CIVApp | Sort-Object Name | ForEach-Object { $_.Name + ':' + (Get-CIVM -VApp $_).Name }").Select(o => o.ToString()).ToArray());
            // Templates follow the same naming: vt1 for cvm1, and the VM's own name for cvm2.
            Assert.Equal(new[] { "cvm2", "vt1" }, host.Run("Get-VM cvm1 | Import-CIVAppTemplate -OrgVdc vovdc -Name vt1 -Confirm:$false | Out-Null; Get-VM cvm2 | Import-CIVAppTemplate -OrgVdc vovdc -Confirm:$false | Out-Null; Get-CIVAppTemplate | Sort-Object Name | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            Assert.Equal("True", host.Run("Get-VM cvm2 | Import-CIVAppTemplate -OrgVdc vovdc -Name vt2 -GoldMaster -Confirm:$false | Out-Null; (Get-CIVAppTemplate vt2).IsGoldMaster")[0].ToString());
            // A second import under the name va1 fails because that vApp name is taken.
            host.Run("Get-VM cvm1 | Import-CIVApp -OrgVdc vovdc -Name va1 -Confirm:$false", out var duplicate);
            Assert.Contains("already in use", duplicate.Single().ToString());

            // Every Vim datastore is added to pvdc1, and the added names come back in the order
            // Get-Datastore lists them.
            string[] added = host.Run("Get-Datastore | Add-CIDatastore -ProviderVdc pvdc1 -Confirm:$false | ForEach-Object Name").Select(o => o.ToString()).ToArray();
            Assert.Equal(host.Run("Get-Datastore | ForEach-Object Name").Select(o => o.ToString()).ToArray(), added);
            // pvdc1 then holds the added datastores plus its own pvdc1-datastore. Both sides are
            // sorted, so only the set of names is compared.
            Assert.Equal(added.Append("pvdc1-datastore").OrderBy(n => n), host.Run("Get-ProviderVdc pvdc1 | Get-CIDatastore | ForEach-Object Name").Select(o => o.ToString()).OrderBy(n => n));
            // Errors from disconnecting are collected and ignored, so cleanup cannot fail the
            // test.
            host.Run("Disconnect-CIServer * -Confirm:$false; Disconnect-VIServer * -Confirm:$false", out _);
        }
    }
}
