/*
 * Drives a server-side HttpNfcLease, identified by a managed object reference, through its life.
 * RunNfcLeaseTask polls the lease until it leaves the initializing state, reads its entity,
 * timeout and total disk size, starts a thread that keeps the lease alive, runs the caller's task
 * and then completes the lease, or aborts it if anything fails. The task reports transferred data
 * through ReportDataProgress, and the keep-alive thread sends the resulting percent to the server.
 * That thread reads _state, _lastRenewTime and _totalProgressPercent while the caller's thread
 * writes them.
 */
using System;
using System.Threading;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   /// <summary>
   /// Work done while an NFC lease is held (see NfcLease.RunNfcLeaseTask).
   /// </summary>
   internal delegate void NfcLeaseTask(NfcLease lease);

   internal class NfcLease
   {
      /// <summary>
      /// Parsed from the server's state text by member name, so the names must match the lease
      /// states the server reports.
      /// </summary>
      private enum State
      {
         Initializing,
         Ready,
         Done,
         Error
      }

      private readonly VimClient _client;
      private readonly ManagedObjectReference _nfcLeaseReference;

      /// <summary>
      /// Zero until initialization finishes; it is the divisor for the progress percent.
      /// </summary>
      private long _leaseTotalDiskCapacityInKB;
      private int _leaseTimeout;
      private State _state;
      /// <summary>
      /// Starts at construction time, so the first keep-alive window also covers the time spent
      /// waiting for initialization.
      /// </summary>
      private DateTime _lastRenewTime;
      private long _totalProgressDataKB;
      private int _totalProgressPercent;

      private ManagedObjectReference _entityReference;

      internal NfcLease(VimClient client, ManagedObjectReference nfcLeaseReference)
      {
         _nfcLeaseReference = nfcLeaseReference;
         _client = client;
         _state = State.Initializing;
         _lastRenewTime = DateTime.Now;
      }

      public VimClient Client
      {
         get
         {
            return _client;
         }
      }

      public ManagedObjectReference NfcLeaseReference
      {
         get
         {
            return _nfcLeaseReference;
         }
      }

      public ManagedObjectReference EntityReference
      {
         get
         {
            return _entityReference;
         }
      }

      internal void RunNfcLeaseTask(NfcLeaseTask leaseTask)
      {
         WaitForNfcLeaseToInitialize();
         Thread keepAliveThread = new Thread(KeepLeaseAlive, 1048576);
         // Started only after initialization, when _state is Ready and _leaseTimeout is set;
         // earlier, the loop condition would fail at once.
         keepAliveThread.Start();

         try
         {
            leaseTask(this);
            // Complete sits inside the try, so a failed completion also leads to an abort.
            Complete();
         }
         catch (Exception ex)
         {
            // Abort sets _state to Error even if the server call fails, which ends the keep-alive
            // loop; if the abort call throws, that exception leaves this method instead of the
            // converted one.
            Abort(null);
            throw Client.ErrorService.ConvertRawServerException("Client20_NfcLease_RunNfcTask_Error", ex);
         }
      }

      private void KeepLeaseAlive()
      {
         // With a 300 s timeout: renew at 0 s, then sleep 240 s; if renewal fails at 240 s, the
         // check at 480 s exceeds 300 s and the loop ends. It also ends as soon as _state leaves
         // Ready.
         while (_state == State.Ready && DateTime.Now - _lastRenewTime < TimeSpan.FromSeconds(_leaseTimeout))
         {
            try
            {
               RenewNfcLease();
               _lastRenewTime = DateTime.Now;
            }
            catch (Exception)
            {
               // A failed renewal is retried on the next pass until the timeout check ends the loop.
            }
            // The 80% is truncated to whole seconds: a 7 s timeout gives 5.6, then 5, then 5000
            // ms.
            Thread.Sleep((int)(_leaseTimeout * 0.8) * 1000);
         }
      }

      /// <summary>
      /// With 1000 KB capacity, 250 KB gives 25%; a further 900 KB totals 1150, clamped to 1000,
      /// which is 100% but capped at 99. Math.Max keeps the percent from going down.
      /// </summary>
      internal void ReportDataProgress(long transferredDataKB)
      {
         _totalProgressDataKB += transferredDataKB;
         _totalProgressDataKB = Math.Min(_totalProgressDataKB, _leaseTotalDiskCapacityInKB);
         int progressPercent = (int)((_totalProgressDataKB * 100.0f) / _leaseTotalDiskCapacityInKB);
         progressPercent = Math.Max(_totalProgressPercent, progressPercent);
         progressPercent = Math.Min(99, progressPercent);
         _totalProgressPercent = progressPercent;
      }

      internal float PercentComplete
      {
         get
         {
            return _totalProgressPercent;
         }
      }

      internal void Abort(LocalizedMethodFault fault)
      {
         try
         {
            AbortNfcLease(fault);
         }
         finally
         {
            _state = State.Error;
         }
      }

      /// <summary>
      /// _state becomes Done only if the server call succeeds; otherwise it stays Ready and the
      /// exception reaches the caller.
      /// </summary>
      internal void Complete()
      {
         CompleteNfcLease();
         _state = State.Done;
      }

      private void WaitForNfcLeaseToInitialize()
      {
         try
         {
            ObjectContent[] leaseElements;

            // Wait for lease to become ready
            while (_state == State.Initializing)
            {
               // Queries the lease again on each pass, with no pause between requests.
               leaseElements = Client.MoService.GetMoPropertyList(NfcLeaseReference, typeof(HttpNfcLease).Name, new[] { "error", "info", "initializeProgress", "state" });
               object leaseState = Array.Find<DynamicProperty>(leaseElements[0].PropSet, prop => prop.Name == "state").Val;
               string leaseStateStr;
               // When the state arrives as raw XML nodes, its text is read from the node at index
               // 1; otherwise the value's ToString is used.
               if (leaseState is System.Xml.XmlNode[])
               {
                  leaseStateStr = ((System.Xml.XmlNode[])leaseState)[1].Value;
               }
               else
               {
                  leaseStateStr = leaseState.ToString();
               }
               _state = CommonUtil.ConvertEnumNameBased<State>(leaseStateStr);
               if (_state == State.Error)
               {
                  LocalizedMethodFault error = (LocalizedMethodFault)Array.Find<DynamicProperty>(leaseElements[0].PropSet, prop => prop.Name == "error").Val;
                  // This exception is itself caught below and passed through
                  // ConvertRawServerException.
                  throw Client.ErrorService.CreateException("Client20_NfcLease_WaitForNfcLeaseToInitialize_Error", VimException.ErrorCategory.Server, error);
               }
            }

            // Retrieve other properties
            ObjectContent[] leaseInformation = Client.MoService.GetMoPropertyList(_nfcLeaseReference, typeof(HttpNfcLease).Name, new[] { "info" });
            // Info is re-read in its own query once the lease has left Initializing without error,
            // taking the first property of the first returned object.
            HttpNfcLeaseInfo info = (HttpNfcLeaseInfo)leaseInformation[0].PropSet[0].Val;
            _entityReference = info.Entity;
            _leaseTimeout = info.LeaseTimeout;
            _leaseTotalDiskCapacityInKB = info.TotalDiskCapacityInKB;
         }
         catch (Exception ex)
         {
            throw Client.ErrorService.ConvertRawServerException("Client20_NfcLease_WaitForNfcLeaseToInitialize_Error", ex);
         }
      }

      private void RenewNfcLease()
      {
         try
         {
            HttpNfcLease nfcLease = new HttpNfcLease(_client.ConnectivityService.ViNetClient, NfcLeaseReference);
            // Renewal is done by reporting the current percent to the server.
            nfcLease.HttpNfcLeaseProgress(_totalProgressPercent);
         }
         catch (Exception ex)
         {
            throw Client.ErrorService.ConvertRawServerException("Client20_NfcLease_RenewNfcLease_Error", ex);
         }
      }

      private void AbortNfcLease(LocalizedMethodFault fault)
      {
         try
         {
            HttpNfcLease nfcLease = new HttpNfcLease(_client.ConnectivityService.ViNetClient, NfcLeaseReference);
            // fault may be null, as it is when RunNfcLeaseTask aborts after a failure.
            nfcLease.HttpNfcLeaseAbort(fault);
         }
         catch (Exception ex)
         {
            throw Client.ErrorService.ConvertRawServerException("Client20_NfcLease_AbortNfcLease_Error", ex);
         }
      }

      private void CompleteNfcLease()
      {
         try
         {
            HttpNfcLease nfcLease = new HttpNfcLease(_client.ConnectivityService.ViNetClient, NfcLeaseReference);
            nfcLease.HttpNfcLeaseComplete();
         }
         catch (Exception ex)
         {
            throw Client.ErrorService.ConvertRawServerException("Client20_NfcLease_CompleteNfcLease_Error", ex);
         }
      }
   }
}
