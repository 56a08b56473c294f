using System;
using System.Collections.Generic;
using System.Reflection;

using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Cloud.Util10.Resources;

namespace EvteTo.VimAutomation.Cloud.Util10
{
    /// <summary>
    /// Static helpers shared by the cloud cmdlets for property-name casing, lazy iteration, empty
    /// checks, lease rounding, parse-error reporting and retrying tasks on busy entities.
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// Only the first character is lowered, so "NsxCluster" becomes "nsxCluster". An empty
        /// string throws on the index and a null string throws on ToCharArray.
        /// </summary>
        public static string LowercaseFirst(string str)
        {
            var strArray = str.ToCharArray();
            strArray[0] = char.ToLower(strArray[0]);
            return new string(strArray);
        }
        
        #region property utility methods
        /// <summary>
        /// Caches the public instance properties per type so reflection runs once per type. Every
        /// access goes through the lock in GetPropertyList, because Dictionary is not safe for
        /// concurrent writers.
        /// </summary>
        private static readonly Dictionary<Type, List<PropertyInfo>> _propertyMap =
            new Dictionary <Type, List<PropertyInfo>>();

        /// <summary>
        /// Looks the name up ignoring case and returns the declared PropertyInfo, or null after
        /// reporting a non-existing property through the error service. Callers must treat null as
        /// "skip this name".
        /// </summary>
        private static PropertyInfo GetProperty(string name, Type type, string connectionId)
        {
            var properties = GetPropertyList(type);
            var match = properties.Find(obj => obj.Name.Equals(name,
                                                               StringComparison.OrdinalIgnoreCase));
            if (match == null)
            {
                CoreServiceFactory.CoreService.ErrorService.ProcessError(
                    new CIException(
                        "Commands_SearchCloudWorker_NormalizeProperties_NonExistingProperty",
                        ErrorCategory.InvalidArgument,
                        string.Format(Strings.Cloud_Util10_SearchCloudWorker_NormalizeProperties_NonExistingProperty,
                            name, type.Name),
                        VimExceptionSeverity.Error,
                        name, connectionId: connectionId));
            }

            return match;
        }

        public static List<PropertyInfo> GetPropertyList(Type type)
        {
            
            // Lookup and insertion happen under one lock, so two threads cannot both add the same
            // type. The returned list is shared, and callers must not modify it.
            lock (_propertyMap)
            {
                if (!_propertyMap.ContainsKey(type))
                {
                    _propertyMap[type] = new List<PropertyInfo>(
                        type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
                }
                return _propertyMap[type];
            }
        }

        /// <summary>
        /// Returns the matched names with the declared casing and a lowercased first letter, in
        /// input order. Unknown names are reported and dropped, so the result can be shorter than
        /// the input.
        /// </summary>
        public static string[] NormalizeProperties(string[] properties, Type type, string connectionId)
        {
            
            var queryProperties = new List<string>();
            foreach (string p in properties)
            {
                PropertyInfo match = GetProperty(p, type, connectionId);
                if (match != null)
                {
                    queryProperties.Add(LowercaseFirst(match.Name));
                }
            }
            return queryProperties.ToArray();
        }

        /// <summary>
        /// Maps each requested name to its declared name with a lowercased first letter. Unknown
        /// names are reported and left out, and requests that differ only in case become separate
        /// keys that map to the same value.
        /// </summary>
        public static Dictionary<String, String> GetCorrectCasingProperties(IEnumerable<string> properties, Type type, string connectionId)
        {
            var ret = new Dictionary<string, string>();
            foreach (var p in properties)
            {
                PropertyInfo match = GetProperty(p, type, connectionId);
                if (match != null)
                {
                    // match.Name is the result of reflection. It simply returns what was declared in the type
                    // thus match.Name is the correct casing - for example for the property 'nSxCluster'
                    // p already has the correct casing - but we put it in here explicitly for readability
                    ret[p] = LowercaseFirst(match.Name);
                }
            }
            return ret;
        }
        #endregion property utility methods

        #region concatenate iterators
        /// <summary>
        /// Concatanates a number of iterators into one single iterator.
        /// The concatanation preserves the order of the objects which the iterator
        /// returns and the order of the iterators.
        /// </summary>
        /// <remarks>
        /// This is a lazy iterator concatanation. If is handy when there are huge
        /// numbers of objects being retrieved via the iterators and when we wish 
        /// to process (i.e. output them) as soon as possible.
        /// </remarks>
        /// <typeparam name="T">The type of iterator</typeparam>
        /// <param name="fistIterator">The first iterator which will be retrieved.</param>
        /// <param name="secondIterator">The second iterator which will be retrieved.</param>
        /// <returns>An iterator with all elements retrieved first from the first iterator and then the second</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static IEnumerable<T> ConcatenateIterators<T>(
            IEnumerable<T> fistIterator,
            IEnumerable<T> secondIterator)
        {
            // Nothing is enumerated until the caller iterates, and the second sequence is only
            // started after the first is exhausted.
            foreach (T element in fistIterator)
            {
                yield return element;
            }

            foreach (T element in secondIterator)
            {
                yield return element;
            }
        }        
        #endregion concatenate iterators
        
        /// <summary>
        /// Returns true if the collection is not empty (IsNotEmpty).
        /// </summary>
        public static bool HasValue(System.Collections.ICollection collection)
        {
            return (Sdk.Util10.CommonUtil.IsEmpty(collection) == false);
        }

        /// <summary>
        /// Returns true if the object is not empty (IsNotEmpty).
        /// </summary>
        public static bool HasValue(object obj)
        {
            return (Sdk.Util10.CommonUtil.IsEmpty(obj) == false);
        }

        /// <summary>
        /// Effecient way to search the objects over an iterator.
        /// The method will only traverse through the objects until an
        /// object matching the predicates has been found or until the
        /// iterator has traversed through all objects.
        /// 
        /// This is a lazy iterator which will only fetch objects
        /// until one which matches the predicate is met.
        /// </summary>
        /// <typeparam name="T">The type of the objects on the iterator.</typeparam>
        /// <param name="iterator">The iterator.</param>
        /// <param name="filter">the filter predicate</param>
        /// <returns>All objects which match the predicate.</returns>
        public static IEnumerable<T> FilterIterator<T>(
            this IEnumerable<T> iterator, 
            Predicate<T> filter)
        {
            foreach (var item in iterator)
            {
                // A null filter passes every item through.
                if (filter == null || filter(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns the first element in the enumerable.
        /// </summary>
        public static T First<T>(this IEnumerable<T> enumerable)
        {
            // On an empty sequence MoveNext returns false and Current is left undefined, which for
            // generic enumerators is usually default(T). The enumerator is never disposed.
            IEnumerator<T> enumerator = enumerable.GetEnumerator();
            enumerator.MoveNext();
            return enumerator.Current;
        }

        /// <summary>
        /// Rounds the lease to whole seconds with Math.Round, which by default rounds halves to
        /// even: 2.5 s gives 2 and 3.5 s gives 4. A null lease stays null, and a lease above
        /// int.MaxValue seconds throws OverflowException.
        /// </summary>
        public static int? GetIntegralLeaseSecs(TimeSpan? lease)
        {
            int? ret = null;
            if(lease != null)
            {
                ret = Convert.ToInt32(Math.Round(((TimeSpan)lease).TotalSeconds));
            }
            return ret;
        }

        /// <summary>
        /// A helper method that suppose written to the error="Stop" because
        /// some data could not be parsen and the errors are very verbose.
        /// It reuses the Sdk services for generating a proper output type.
        /// </summary>
        /// <param name="verboseMessage">The message the end user or PowerCLI developer will see. May be from Cloud.Util10.Resources.Strings</param>
        /// <param name="connectionId">There are used as TargetObject for better error handling.</param>
        public static void WriteParseFailureVerboseError(string verboseMessage, string connectionId = null)
        {
 
            // Severity is Critical, so how the error service treats critical errors decides
            // whether this stops the pipeline.
            var exception = new VimException(
                "Cloud_Util10_CommonUtil_WriteParseVerboseError_Message",
                ErrorCategory.DeserializationError,
                string.Format(Strings.Cloud_Util10_CommonUtil_WriteParseVerboseError_Message, verboseMessage),
                VimExceptionSeverity.Critical, connectionId: connectionId);

            CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
        }

        /// <summary>
        /// The delegate is invoked again on each retry, so it must be safe to call repeatedly.
        /// </summary>
        public delegate CITaskInterop TaskDelegate();

        /// <summary>
        /// Retries the task only while the server answers major code 400 with minor code
        /// BUSY_ENTITY. Any other exception is rethrown at once. The sleeps run 2, 4, 8, then 16
        /// seconds for the remaining waits.
        /// </summary>
        public static CITaskInterop InsistExecuteTask(TaskDelegate taskDelegate)
        {
            // Setup the variables
            // Total timeout is the sum of all: 2+4+8+16*22 = 374 seconds = ~6 minutes
            const int maximumAttempts = 25;
            // This value is both the first sleep and the growth factor of the backoff.
            const int defaultSleep = 2;
            // Doubling stops once the sleep reaches this cap, and since 2 doubled three times is
            // exactly 16, the cap is hit exactly.
            const int maximumSleep = 16;

            // Until proved otherwise, the task has not been started
            CITaskInterop task = null;

            // Repeat the task until it is successful
            // Sleeping time begins with 2 seconds and doubles each time until it reaches the maximum 16 seconds
            for (int attempe = 0, sleepingTime = defaultSleep; attempe < maximumAttempts; attempe++)
            {
                try
                {
                    // Try executing the task
                    task = taskDelegate();
                }
                catch (CloudException ex)
                { 
                    // The task execution was not successful because we have 400 major error code and BUSY_ENTITY as minor error code
                    if (ex.Error != null && ex.Error.MajorErrorCode == 400 && ex.Error.MinorErrorCode == "BUSY_ENTITY")
                    { 
                        // If the maximum allowed attempts are reached, we throw the exception as it is
                        if (attempe == maximumAttempts - 1)
                        {
                            // On the last attempt the busy exception is rethrown as is instead of
                            // sleeping again.
                            throw;
                        }

                        // Sleep some seconds to let the other entities finish their job and release the object (entity) used now
                        // Gradually increase the sleeping time with default rate
                        System.Threading.Thread.Sleep(sleepingTime * 1000);
                        if (sleepingTime < maximumSleep)
                        {
                            sleepingTime *= defaultSleep;
                        }
                    }
                    else
                    {
                        throw;
                    }

                    // Retries after the sleep. Only a successful call reaches the break below.
                    continue;
                }

                break;
            }
            
            // Reaching this point means the delegate returned without throwing, so this is its
            // result, which may itself be null.
            return task;
        }
    }
}
