namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Receives the progress (percent) of a task while Task.Wait polls it.
   /// </summary>
   public delegate void TaskProgressCallback(int progress);
}
