using System.Collections.Generic;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    ///  A container for error information.
    /// </summary>
    public class Error : VCloudExtensible
    {
        private string _message;
        private int _majorErrorCode;
        private string _minorErrorCode;
        private string _vendorSpecificErrorCode;
        private string _stackTrace;

        internal Error(Schema.ErrorType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.ErrorType schemaObject = (Schema.ErrorType)schemaObjectData;
            this._message = schemaObject.message;
            // A plain int, so a missing code reads as 0.
            this._majorErrorCode = schemaObject.majorErrorCode;
            this._minorErrorCode = schemaObject.minorErrorCode;
            this._vendorSpecificErrorCode = schemaObject.vendorSpecificErrorCode;
            this._stackTrace = schemaObject.stackTrace;
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public Error() { }

        /// <summary>
        /// <para type="description">
        ///  An informative error message if the result of the operation is an error.
        /// </para>
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// <para type="description">
        ///  The major numeric code for this error.
        /// </para>
        /// </summary>
        public int MajorErrorCode
        {
            get { return _majorErrorCode; }
            set { _majorErrorCode = value; }
        }

        /// <summary>
        /// <para type="description">
        ///  A more specific minor error code in the range 1000-9999 and related numeric ranges.
        /// </para>
        /// </summary>
        public string MinorErrorCode
        {
            get { return _minorErrorCode; }
            set { _minorErrorCode = value; }
        }

        /// <summary>
        /// <para type="description">
        ///  A vendor specific error string that is provided to give the API consumer more information as to why the error came about.
        /// </para>
        /// </summary>
        public string VendorSpecificErrorCode
        {
            get { return _vendorSpecificErrorCode; }
            set { _vendorSpecificErrorCode = value; }
        }

        /// <summary>
        /// <para type="description">
        ///  Stack trace of the error.
        /// </para>
        /// </summary>
        public string StackTrace
        {
            get { return _stackTrace; }
            set { _stackTrace = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.ErrorType resultObject = new Schema.ErrorType();
            resultObject.message = this.Message;
            // Always written, so an unset code is sent as 0.
            resultObject.majorErrorCode = this.MajorErrorCode;
            resultObject.vendorSpecificErrorCode = this.VendorSpecificErrorCode;
            resultObject.minorErrorCode = this.MinorErrorCode;
            resultObject.AnyAttr = this.AnyAttr;
            // The stack trace travels with the error both ways; nothing here strips it.
            resultObject.stackTrace = this.StackTrace;
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            return resultObject;

        }
    }
}
