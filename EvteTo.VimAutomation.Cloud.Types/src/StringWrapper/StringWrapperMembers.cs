using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    // A wrapper stands for an object the user gave by name: it knows only that name. The cmdlet
    // layer replaces it with the objects of that name before any other member is needed.

    public partial class StringWrapperCIServer
    {
        string VIObjectCore.Uid { get { return null; } }
        string NamedObject.Name { get { return String; } }
        string VIObject.Id { get { return null; } }
        string VIConnection.User { get { return null; } }
        bool VIConnection.IsConnected { get { return false; } }
        Uri VIConnection.ServiceUri { get { return null; } }
        string VIConnection.SessionSecret { get { return null; } }
    }

    public partial class StringWrapperOrg
    {
        string VIObjectCore.Uid { get { return null; } }
        string NamedObject.Name { get { return String; } }
        string VIObject.Id { get { return null; } }
        string CIObject.Href { get { return null; } }
        string CIObject.Description { get { return null; } }
    }

    public partial class StringWrapperExternalNetwork
    {
        string VIObjectCore.Uid { get { return null; } }
        string NamedObject.Name { get { return String; } }
        string VIObject.Id { get { return null; } }
    }
}
