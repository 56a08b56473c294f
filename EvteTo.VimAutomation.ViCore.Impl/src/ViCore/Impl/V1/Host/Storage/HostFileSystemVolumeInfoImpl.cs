/*
 * Carries the details of one file system volume as values set once by the constructor. Capacity is
 * in bytes, and CapacityGB converts it through UnitConverter on each read. The object has neither
 * a uid nor a client: both interface members throw NotSupportedException, so it can only be used
 * where neither is read.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using System;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class HostFileSystemVolumeInfoImpl : VersionedObjectImpl, HostFileSystemVolumeInfoInterop
   {
      internal HostFileSystemVolumeInfoImpl(string accessMode, string path, long capacity, string name, string type)
      {
         _accessMode = accessMode;
         _path = path;
         _capacity = capacity;
         _name = name;
         _type = type;
      }
      
      public override string ToString()
      {
         // The display text is the volume name alone, so a null name gives a null string.
         return Name;
      }

      public string AccessMode
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _accessMode; }
      }

      public string Path
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _path; }
      }

      public long Capacity
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _capacity; }
      }

      public decimal CapacityGB
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return UnitConverter.ConvertByteToGB(Capacity); }
      }

      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      public string Type
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _type; }
      }

      string Sdk.Types.V1.VIObjectCore.Uid
      {
         // Any caller that reads the uid or the client of a volume gets NotSupportedException.
         get { throw new NotSupportedException(); }
      }

      EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop.Client
      {
         get { throw new NotSupportedException(); }
      }

      private readonly String _accessMode;
      private readonly String _path;
      private readonly long _capacity;
      private readonly String _name;
      private readonly String _type;
   }
}
