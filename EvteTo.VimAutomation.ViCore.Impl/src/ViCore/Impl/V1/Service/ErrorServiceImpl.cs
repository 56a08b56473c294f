/*
 * Turns exceptions raised while talking to the server into the SDK's ViError type.
 * ConvertRawServerException dispatches on the exception kind. An existing ViError passes through
 * unchanged. A Vim exception goes straight to ConvertMethodFault with its MethodFault, and so does
 * a LocalizedMethodFault passed to CreateException. A SOAP exception first has its first
 * non-whitespace detail element deserialized into a MethodFault. ConvertMethodFault finds an SDK
 * error type with the fault's simple name and calls its first constructor with eight common
 * arguments plus values read from matching fault properties, converting property types on the way.
 * When any step yields nothing, a plain ViError with AppFault severity is built instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.Vim;

using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VimErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using InternalVimApi_50 = InternalVimApi_51;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.ReliabilityBasicDesignGuidelinesRules", "CR2001:InternalTypeIsNeverInstantiated")]
   public class ErrorServiceImpl : ErrorService
   {
      /// <summary>
      /// Read only for its ConnectionId, which is stamped on every error this class builds.
      /// </summary>
      private readonly VimClient _client;

      /// <summary>
      /// Creates a new ErrorService using the specified client.
      /// </summary>
      /// <param name="client">Client.</param>
      public ErrorServiceImpl(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// Same as the three-argument overload, with the category fixed to ErrorCategory.Other.
      /// </summary>
      public VimException.ViError ConvertRawServerException(string errorId, Exception ex)
      {
         return ConvertRawServerException(errorId, VimException.ErrorCategory.Other, ex);
      }

      public VimException.ViError ConvertRawServerException(string errorId,
         VimException.ErrorCategory errorCategory, Exception ex)
      {
         VimException.ViError exception = null;

         // If the exception is already a ViError return it.
         if (ex is VimException.ViError)
         {
            exception = (VimException.ViError)ex;
         }
         // Process the exception based on its type.
         else if (ex is EvteTo.Vim.VimException)
         {
            // The Vim exception's own message becomes the error message, and the exception itself
            // is kept as the inner exception.
            exception = ConvertMethodFault(((EvteTo.Vim.VimException)ex).MethodFault, errorId, errorCategory,
               ex.Message, null, null, ex);
         }
         else if (ex is SoapException)
         {
            exception = ConvertSoapException((SoapException)ex, errorId, errorCategory);
         }
         else if (ex.InnerException is SoapException)
         {
            exception = ConvertSoapException((SoapException)ex.InnerException, errorId,
               errorCategory);
         }

         // Raw exception, just wrap it to ViException.
         if (exception == null)
         {
            exception = new VimException.ViError(errorId, errorCategory, ex.Message,
               VimException.VimExceptionSeverity.AppFault, null, ex, null, _client.ConnectionId);
         }

         return exception;
      }

      public VimException.ViError CreateException(string errorId,
         VimException.ErrorCategory errorCategory, LocalizedMethodFault methodFault)
      {
         // Uses the fault's localized message and sets no inner exception.
         return ConvertMethodFault(methodFault.Fault, errorId, errorCategory,
            methodFault.LocalizedMessage, null, null, null);
      }

      public VimException.ViError CreateException(string errorId,
         VimException.ErrorCategory errorCategory, LocalizedMethodFault methodFault, string message)
      {
         // The caller's message replaces the fault's localized message.
         return ConvertMethodFault(methodFault.Fault, errorId, errorCategory,
            message, null, null, null);
      }

      private VimException.ViError ConvertSoapException(SoapException soapException,
         string errorId, VimException.ErrorCategory errorCategory)
      {
         VimException.ViError exception = null;

         // Returns null when there is no detail, which leaves the caller to build a plain ViError.
         if (soapException != null && soapException.Detail != null)
         {
            XmlNode errorDetail = null;
            foreach (XmlNode detailNode in soapException.Detail.ChildNodes)
            {
               // Whitespace nodes between elements would otherwise be taken for the fault element.
               if (detailNode is XmlWhitespace)
               {
                  continue;
               }

               // Take just the 1st XmlNode. There should be only one.
               errorDetail = detailNode;
               break;
            }

            if (errorDetail != null)
            {
               // Example:
               // LocalName='NoPermission', Namespace='urn:vim25', Prefix=''
               MethodFault faultServer;

               string localName = errorDetail.LocalName;
               // Faults are always deserialized against the internal service types, using the
               // namespace of the detail element.
               faultServer = GetMethodFault(errorDetail, typeof(InternalVimApi_50.InternalvimService),
                  errorDetail.NamespaceURI, localName);

               // If deserialization failed, faultServer is null and ConvertMethodFault falls back
               // to a plain ViError; the message joins the SOAP message and the detail text.
               exception = ConvertMethodFault(faultServer, errorId, errorCategory,
                  GetErrorMessage(soapException), null, null, soapException);
            }
         }

         return exception;
      }

      private VimException.ViError ConvertMethodFault(MethodFault methodFault,
         string errorId, VimException.ErrorCategory errorCategory, string message,
         object targetObject, string recommendedAction, Exception innerException)
      {
         VimException.ViError exception = null;

         if (methodFault != null)
         {
            // Find the SDK fault type via simple name manipulation.
            Type classType = GetResultType(methodFault.GetType());
            // A fault with no SDK type of the same name also falls through to the plain ViError
            // below.
            if (classType != null)
            {
               // Only the first public constructor is used; its first eight parameters must take
               // commonParams in exactly this order.
               ConstructorInfo constructorInfo = classType.GetConstructors()[0];
               ParameterInfo[] constructorParams = constructorInfo.GetParameters();
               object[] commonParams = new object[] {
                  errorId, errorCategory, message, VimException.VimExceptionSeverity.AppFault, targetObject,
                  innerException, recommendedAction, _client.ConnectionId };

               // Create the parameters for the SDK fault and get their
               // values from the VIM fault via reflection.
               List<object> constructorParamsList = new List<object>(commonParams);
               // Starts at 8 because that is the number of common arguments; a ten-parameter
               // constructor gets indices 8 and 9 from the fault.
               for (int index = 8; index < constructorParams.Length; ++index)
               {
                  object parameter = GetValueFromMethodFault(methodFault, constructorParams[index]);
                  constructorParamsList.Add(parameter);
               }

               // Create the actual exception.
               exception = (VimException.ViError)constructorInfo.Invoke(constructorParamsList.ToArray());
            }
         }

         if (exception == null)
         {
            exception = new VimException.ViError(errorId, errorCategory, message,
               VimException.VimExceptionSeverity.AppFault, targetObject,
               innerException, recommendedAction, _client.ConnectionId);
         }

         return exception;
      }

      private object GetValueFromMethodFault(MethodFault methodFault, ParameterInfo parameter)
      {
         // The default survives only when no fault property matches the parameter name; a matching
         // property that holds null yields null.
         object value = GetDefaultValue(parameter);

         // Try to get the parameter value from the fault.
         // Ignore case as the parameter might be of different case than the property.
         PropertyInfo parameterFaultProperty = methodFault.GetType().GetProperty(
            parameter.Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);

         // If the parameter is not matching any of the properties
         // check if it ends with "Internal" as this a convention and
         // remove this suffix.
         if (parameterFaultProperty == null && parameter.Name.EndsWith("Internal"))
         {
            // Strips the suffix, so a parameter named entityInternal is looked up as property
            // entity.
            string printableParameterName = parameter.Name.Substring(0,
               parameter.Name.LastIndexOf("Internal"));

            parameterFaultProperty = methodFault.GetType().GetProperty(
               printableParameterName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
         }

         if (parameterFaultProperty != null)
         {
            value = parameterFaultProperty.GetValue(methodFault, null);

            if (value != null)
            {
               // A property whose type equals the parameter's type is passed through as is.
               if (parameter.ParameterType != parameterFaultProperty.PropertyType)
               {
                  // Nullables need special conversion code.
                  if (CommonUtil.IsNullable(parameter.ParameterType))
                  {
                     NullableConverter converter = new NullableConverter(parameter.ParameterType);
                     // The conversion goes through the string form: an int property holding 5
                     // becomes "5" and then an int? of 5.
                     value = converter.ConvertFromString(value.ToString());
                  }
                  else
                  {
                     // Any other mismatch is handled by the type-specific rules in
                     // GetValueFromFaultProperty.
                     value = GetValueFromFaultProperty(value, parameterFaultProperty.PropertyType,
                        parameter.ParameterType);
                  }
               }
            }
         }

         return value;
      }

      private object GetValueFromFaultProperty(object faultPropertyValue, Type faultPropertyType, Type targetType)
      {
         // A null value, or a type matched by no branch below, is returned unchanged.
         object retVal = faultPropertyValue;

         if (faultPropertyValue != null)
         {
            // Convert arrays to lists.
            if (faultPropertyType.IsArray)
            {
               // Get the internal types for both lists.
               if (targetType.GetGenericTypeDefinition() != typeof(List<>))
               {
                  // Arrays can only be turned into List<T>; any other generic target is rejected
                  // here.
                  throw new UnexpectedErrorException(
                     String.Format("Target type '{0}' in method fault is expected to be list.", targetType.Name));
               }

               Array faultArray = (Array)faultPropertyValue;
               ArrayList resultingArray = new ArrayList();

               Type faultInternalType = faultPropertyType.GetElementType();
               Type targetInternalType = targetType.GetGenericArguments()[0];

               for (int i = 0; i < faultArray.Length; i++)
               {
                  // Each element is converted recursively with the element types, so a
                  // ManagedObjectReference[] becomes a List<string>.
                  resultingArray.Add(GetValueFromFaultProperty(faultArray.GetValue(i), faultInternalType,
                     targetInternalType));
               }

               // The faultPropertyType is an array but we need a list.
               Type typeList = typeof(List<>).MakeGenericType(new Type[] { targetInternalType });

               // Find IEnumerable<T> of the target element type.
               Type typeInputArray = typeof(IEnumerable<>).MakeGenericType(new Type[] { targetInternalType });

               ConstructorInfo constructorInfo = typeList.GetConstructor(new Type[] { typeInputArray });

               // The constructor will expect an array in the specified type.
               object typedArray = resultingArray.ToArray(targetInternalType);

               retVal = constructorInfo.Invoke(new object[] { typedArray });
            }
            else if (faultPropertyType == typeof(ManagedObjectReference))
            {
               // Managed object references are carried as their string form.
               retVal = faultPropertyValue.ToString();
            }
            else if (faultPropertyType == typeof(KeyAnyValue))
            {
               retVal = new KeyValuePair<string, object>(
                  ((KeyAnyValue)faultPropertyValue).Key, ((KeyAnyValue)faultPropertyValue).Value);
            }
            else if (faultPropertyType == typeof(KeyValue))
            {
               retVal = new KeyValuePair<string, string>(
                  ((KeyValue)faultPropertyValue).Key, ((KeyValue)faultPropertyValue).Value);
            }
            else if (faultPropertyType == typeof(LocalizedMethodFault))
            {
               LocalizedMethodFault faultLocalizedMethodFault = (LocalizedMethodFault)faultPropertyValue;

               // Nested faults are converted recursively with a generated error id, e.g.
               // "Converted_Fault_NoPermission" for a NoPermission fault.
               retVal = ConvertMethodFault(faultLocalizedMethodFault.Fault,
                  "Converted_Fault_" + faultLocalizedMethodFault.Fault.GetType().Name, VimException.ErrorCategory.Other,
                  faultLocalizedMethodFault.LocalizedMessage, null, null, null);
            }
            else if (faultPropertyType == typeof(VirtualMachinePowerState))
            {
               // The power state is mapped to PowerState by matching enum member names.
               retVal = CommonUtil.ConvertEnumNameBased<PowerState>(faultPropertyValue);
            }
            // LocalizableMessage
            else if (faultPropertyType == typeof(LocalizableMessage))
            {
               LocalizableMessage faultPropValue = (LocalizableMessage)faultPropertyValue;
               
               Dictionary<string, object> localizableArgs = new Dictionary<string, object>();
               if (faultPropValue.Arg != null)
               {
                  foreach (KeyAnyValue arg in faultPropValue.Arg)
                  {
                     // With duplicate keys, the last argument wins because the indexer overwrites.
                     localizableArgs[arg.Key] = arg.Value;
                  }
               }

               retVal = new VimErrorHandling.VimException.LocalizableMessage(faultPropValue.Message,
                  faultPropValue.Key, localizableArgs);
            }
         }

         return retVal;
      }

      private EvteTo.Vim.MethodFault GetMethodFault(XmlNode faultDetail, Type vimServiceType,
         string faultNamespace, string faultName)
      {
         // Strips a trailing "Fault", so an element named InvalidStateFault is looked up as type
         // InvalidState.
         if (faultDetail.LocalName.EndsWith("Fault"))
         {
            faultName = faultName.Substring(0, faultName.Length - "Fault".Length);
         }

         EvteTo.Vim.MethodFault faultBase;
         try
         {
            // The fault type is resolved in the namespace and assembly of the given service type.
            string faultTypeName = vimServiceType.Namespace + "." + faultName;

            Type faultType = vimServiceType.Assembly.GetType(faultTypeName, false);
            // The root attribute makes the serializer accept the element's actual name and
            // namespace instead of the type's defaults.
            XmlRootAttribute xmlRootAttribute = new XmlRootAttribute(faultDetail.LocalName);
            xmlRootAttribute.Namespace = faultNamespace;
            XmlSerializer serializer = new XmlSerializer(faultType, xmlRootAttribute);

            XmlReader reader = new XmlNodeReader(faultDetail);
            object faultReal = serializer.Deserialize(reader);

            // The deserialized internal object is converted to the public Vim type; a result that
            // is not a MethodFault becomes null.
            faultBase = VIConvert.ToVim(faultReal) as EvteTo.Vim.MethodFault;
         }
         catch (Exception)
         {
            // Any failure, including a type name that resolves to nothing, yields null, and the
            // callers then fall back to a plain ViError.
            faultBase = null;
         }

         return faultBase;
      }

      /// <summary>
      /// Returns the default value of the input parameter.
      /// The currently supported parameter types:
      /// - primitive types
      /// - enumerations
      /// - others will return null
      /// </summary>
      /// <param name="parameter"></param>
      /// <returns></returns>
      private static object GetDefaultValue(ParameterInfo parameter)
      {
         object retVal = null;

         if (parameter.ParameterType.IsPrimitive || parameter.ParameterType.IsEnum)
         {
            // Gives the zero value of the type, e.g. 0 for int, false for bool, or the enum member
            // with value 0.
            retVal = Activator.CreateInstance(parameter.ParameterType);
         }

         return retVal;
      }

      private static Type GetResultType(Type faultType)
      {
         Type retVal;

         // The base MethodFault is looked up under the SDK's VimException name, and every other
         // fault under the ViCore error-handling namespace; GetType returns null when no such type
         // exists.
         if (faultType.Name == "MethodFault")
         {
            retVal = typeof(VimException.MethodFault).Assembly.GetType(
               "EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException." + faultType.Name);
         }
         else
         {
            retVal = typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.HostConfigFault).Assembly.GetType(
               "EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling." + faultType.Name);
         }

         return retVal;
      }

      private static string GetErrorMessage(SoapException soapException)
      {
         // The result has the form "Message: <soap message>;\nInnerText: <detail text>", and
         // Detail must be non-null, which ConvertSoapException has already checked.
         return string.Format("Message: {0};\nInnerText: {1}", soapException.Message, soapException.Detail.InnerText);
      }
   }
}
