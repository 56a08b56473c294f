/*
 * Holds one performance-statistics sample with its timestamp, metric id, unit, description,
 * entity, interval and instance, all exposed through read-only properties. The abstract base keeps
 * the shared fields. The float and long subclasses add the measured value, and their ToString
 * shows only that value. A static table maps server unit names to short display units.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvteTo.VimAutomation.Client20;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Stat
{
   public abstract class SampleImpl : SampleInterop, EvteTo.VimAutomation.Client20.SampleImpl
   {
      protected string _entityId;
      protected string _metricId;
      protected DateTime _timestamp;
      protected string _unit;
      protected string _description;
      protected VIObject _entity;
      protected int _intervalSecs;
      protected string _instance;

      public DateTime Timestamp
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _timestamp; }
      }

      public string MetricId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _metricId; }
      }

      public string Unit
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _unit; }
      }
      public string Description
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _description; }
      }

      public VIObject Entity
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _entity; }
      }

      [Obsolete("Please use Entity property instead.")]
      public string EntityId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            // Every read of EntityId writes the obsolete warning before returning the stored id.
            MessageHelper.WriteObsoleteWarning(Strings.Client20_SampleImpl_EntityId_Obsolete, true);
            return _entityId;
         }
      }

      public int IntervalSecs
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _intervalSecs; }
      }

      public string Instance
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _instance; }
      }

      /// <summary>
      /// entity must be non-null, because its Id is copied at construction to back the obsolete
      /// EntityId property.
      /// </summary>
      internal SampleImpl(DateTime timestamp, string metricId, string unit, string description, VIObject entity,
                        int intervalSecs, string instance)
      {
         _timestamp = timestamp;
         _metricId = metricId;
         _unit = unit;
         _description = description;
         _entity = entity;
         _entityId = entity.Id;
         _intervalSecs = intervalSecs;
         _instance = instance;
      }


      /// <summary>
      /// Filled once in the static constructor and only read afterwards.
      /// </summary>
      private static readonly Dictionary<string, string> _systemToUserUnits = new Dictionary<string, string>();

      static SampleImpl()
      {
         _systemToUserUnits.Add("megaHertz", "MHz");
         _systemToUserUnits.Add("percent", "%");
         _systemToUserUnits.Add("kiloBytes", "KB");
         _systemToUserUnits.Add("kiloBytesPerSecond", "KBps");
         _systemToUserUnits.Add("megaBytes", "MB");
      }

      /// <summary>
      /// Returns the short form for known server units, for example "percent" gives "%" and
      /// "megaBytes" gives "MB". Unknown units give null. A null systemUnit makes the dictionary
      /// lookup throw ArgumentNullException.
      /// </summary>
      internal static string MapSystemToUserUnit(string systemUnit)
      {
         string userUnit = null;
         if (_systemToUserUnits.ContainsKey(systemUnit))
         {
            userUnit = _systemToUserUnits[systemUnit];
         }
         return userUnit;
      }      
   }

   public class FloatSampleImpl : SampleImpl, EvteTo.VimAutomation.Client20.FloatSampleImpl
   {
      protected float _value;

      internal FloatSampleImpl(DateTime timestamp, string metricId, string unit, float value, string description, VIObject entity,
                        int intervalSecs, string instance)
         : base(timestamp, metricId, unit, description, entity, intervalSecs, instance)
      {
         _value = value;
      }

      public float Value
      {
         get { return _value; }
      }

      public override string ToString()
      {
         // Formats only the value with the current culture, for example 12.5 gives "12.5", without
         // unit or timestamp.
         return Value.ToString();
      }
   }

   public class LongSampleImpl : SampleImpl, EvteTo.VimAutomation.Client20.LongSampleImpl
   {
      protected long _value;


      internal LongSampleImpl(DateTime timestamp, string metricId, string unit, long value, string description, VIObject entity,
                        int intervalSecs, string instance)
         : base(timestamp, metricId, unit, description, entity, intervalSecs, instance)
      {
         _value = value;
      }

      public long Value
      {
         get { return _value; }
      }

      public override string ToString()
      {
         // Formats only the value, for example 2048 gives "2048".
         return Value.ToString();
      }
   }
}
