using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Ovf.Import
{
   /// <summary>
   /// Thrown when an import is asked to stop; the importer ends quietly on it.
   /// </summary>
   public class ImportStoppedException : CIException
   {
      public ImportStoppedException()
         : base("CloudImpl_ImportStopped", ErrorCategory.OperationStopped, "The import was stopped.")
      {
      }
   }

   /// <summary>
   /// Thrown when the server state of a partly imported vApp template does not allow to resume it.
   /// </summary>
   public class UnexpectedImportStateException : CIException
   {
      public UnexpectedImportStateException()
         : base("CloudImpl_VAppTemplateImpl_ResumeVAppImport_CorruptedSource", ErrorCategory.InvalidData,
                Strings.CloudImpl_VAppTemplateImpl_ResumeVAppImport_CorruptedSource, VimExceptionSeverity.Error)
      {
      }
   }

   /// <summary>
   /// Thrown when the import of a vApp template that is already imported is to be resumed.
   /// </summary>
   public class CIVAppTemplateAlreadyImportException : CIException
   {
      public CIVAppTemplateAlreadyImportException(string errorId, string templateName, string connectionId)
         : base(errorId, ErrorCategory.InvalidOperation,
                Strings.CloudImpl_VAppTemplateServiceImpl_ImportVAppTemplate_OVF_AlreadyImported,
                VimExceptionSeverity.Error, templateName, null, null, connectionId)
      {
      }
   }
}
