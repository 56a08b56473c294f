/*
 * A pair of integers, Start and End, that converts to and from NumericRangeType; population copies
 * both and calls AfterUpdateFromServer, and GetSchemaObject builds a new schema object from them.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class NumericRange : SchemaConvertable
   {
      internal NumericRange(EvteTo.VimAutomation.Cloud.Schema.NumericRangeType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NumericRangeType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NumericRangeType)schemaObjectData;
         #region Convert Properties
         {
            this._start = schemaObject.Start;
            this._end = schemaObject.End;
         }
         #endregion

         AfterUpdateFromServer();
      }

      public NumericRange()
      {
      }
#region properties
      private int _start;
      public int Start
      {
         get { return _start; }
         set
         {
            _start = value;
         }
      }

      private int _end;
      public int End
      {
         get { return _end; }
         set
         {
            _end = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         // Both values are copied as they are with no ordering applied, so Start 10 with End 5 is
         // sent as 10 and 5.
         EvteTo.VimAutomation.Cloud.Schema.NumericRangeType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NumericRangeType
         {
            #region Copy Properties
            Start = this.Start,
            End = this.End,
#endregion
         };

         return schemaObject;
      }
   }
}
