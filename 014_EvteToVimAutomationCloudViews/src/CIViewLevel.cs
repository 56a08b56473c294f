namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Level of a view of a cloud entity. User, Admin and Extension are the API levels that the
   /// entity links are sorted into (see EntityUtils); the other levels select which views the view
   /// service returns.
   /// </summary>
   public enum CIViewLevel
   {
      User,
      Admin,
      Extension,
      All,
      WithReferencesView,
      GroupView,
      Record
   }
}
