/*
 * Read-only pair of a managed object instance id and its type name, as returned by
 * DynamicTypeManagerImpl.QueryMoInstances.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;



namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region MoInstanceDescriptorImpl

   public class MoInstanceDescriptorImpl : MoInstanceDescriptorInterop
   {
      #region Constructors
      private readonly string _id;
      private readonly string _type;

      public string Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public string Type
      {
         [DebuggerStepThrough]
         get { return _type; }
      }

      /// <summary>
      /// Values are stored exactly as given, with no validation.
      /// </summary>
      internal MoInstanceDescriptorImpl(string id, string type)
      {
         _id = id;
         _type = type;
      }

      #endregion Constructors
   }
   #endregion MoInstanceDescriptorImpl
}
