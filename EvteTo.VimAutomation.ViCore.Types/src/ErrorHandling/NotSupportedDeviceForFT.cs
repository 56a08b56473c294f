/*
 * Defines a fault type derived from VmFaultToleranceIssue that carries six strings: host,
 * hostName, vm, vmName, deviceType and deviceLabel. The constructor forwards the twelve shared
 * arguments to the base and copies the six strings into private fields, each exposed by a
 * read-write property of matching name.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotSupportedDeviceForFT :
		VmFaultToleranceIssue
	{ 
		#region Private Members. 

		private String _host;
		private String _hostName;
		private String _vm;
		private String _vmName;
		private String _deviceType;
		private String _deviceLabel;

		#endregion
		
		/// <summary>
		/// The six trailing parameters are all strings, so their order is the only thing tying each
		/// value to its field; none is checked for null or empty.
		/// </summary>
		public NotSupportedDeviceForFT(
			String errorId, 
			VimException.ErrorCategory errorCategory, 
			String message, 
			VimException.VimExceptionSeverity severity, 
			Object targetObject, 
			Exception innerException, 
			String recommendedAction, 
			String connectionId, 
			String dynamicType, 
			List<Object> dynamicPropertyInternal, 
			VimException.MethodFault faultCause, 
			List<VimException.LocalizableMessage> faultMessage, 
			String host, 
			String hostName, 
			String vm, 
			String vmName, 
			String deviceType, 
			String deviceLabel) : 
		base(
			errorId, 
			errorCategory, 
			message,
			severity, 
			targetObject, 
			innerException, 
			recommendedAction, 
			connectionId, 
			dynamicType, 
			dynamicPropertyInternal, 
			faultCause, 
			faultMessage)
		{
			// Each assignment maps a parameter to the field of the same name, so Host returns
			// host, VmName returns vmName, and so on.
			_host = host;
			_hostName = hostName;
			_vm = vm;
			_vmName = vmName;
			_deviceType = deviceType;
			_deviceLabel = deviceLabel;
		}

		public String Host
		{
			get
			{
				return _host;
			}

			set
			{
				_host = value;
			}
		}

		public String HostName
		{
			get
			{
				return _hostName;
			}

			set
			{
				_hostName = value;
			}
		}

		public String Vm
		{
			get
			{
				return _vm;
			}

			set
			{
				_vm = value;
			}
		}

		public String VmName
		{
			get
			{
				return _vmName;
			}

			set
			{
				_vmName = value;
			}
		}

		public String DeviceType
		{
			get
			{
				return _deviceType;
			}

			set
			{
				_deviceType = value;
			}
		}

		public String DeviceLabel
		{
			get
			{
				return _deviceLabel;
			}

			set
			{
				_deviceLabel = value;
			}
		}
	}
}
