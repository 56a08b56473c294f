namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Level of a view of a cloud entity. User, Admin and Extension are the API levels that the
   /// entity links are sorted into (see EntityUtils); the other names are the kinds of views
   /// callers ask for, all read at the user level (the level their view classes map to).
   /// </summary>
   public enum CIViewLevel
   {
      User,
      Admin,
      Extension,
      All = User,
      WithReferencesView = User,
      GroupView = User,
      Record = User
   }
}
