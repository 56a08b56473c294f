using System.Diagnostics;
using EvteTo.VimAutomation.Cloud.Views.Resources;

namespace EvteTo.VimAutomation.Cloud.Views.Exceptions
{
   #region Entity exceptions.

   /// <summary>
   /// An <c>EntityLinksNotFoundException</c> describes a situation in which the links of a CI-Entity are not found according to its ID and CIViewLevel.
   /// </summary>
   public class EntityLinksNotFoundException : CloudException
   {
      /// <summary>
      /// Gets the Id of the <see cref="ICIEntity"/> whose links were not found in the Cloud Server.
      /// </summary>
      public string Id { [DebuggerStepThrough] get { return _id; } } private readonly string _id;

      /// <summary>
      /// Gets the DMTF View Level of the <see cref="ICIEntity"/> whose links were not found in the Cloud Server.
      /// </summary>
      public CIViewLevel ViewLevel { [DebuggerStepThrough] get { return _viewLevel; } } private readonly CIViewLevel _viewLevel;

      /// <summary>
      /// Initializes a new instance of the <c>EntityLinksNotFoundException</c> class With the specified Id and View Level of the <see cref="ICIEntity"/> whose links were not found in the Cloud Server. 
      /// </summary>
      /// <param name="id"></param>
      /// <param name="viewLevel"></param>
      /// <param name="inner"></param>
      public EntityLinksNotFoundException(string id, CIViewLevel viewLevel, CloudException inner = null)
         : base(string.Format(Strings.Views_EntityLinksNotFoundException_Msg, id, viewLevel), inner != null ? inner.Error : null, inner)
      {
         // The Error of the inner exception is reused when one is given, so callers can still read
         // the server error through this wrapper; a null inner leaves Error null.
         _id = id;
         _viewLevel = viewLevel;
      }
   }

   /// <summary>
   /// A <c>ViewLevelNotFoundException</c> describes a situation in which a CI-Entity is not found according to its ID and CIViewLevel.
   /// </summary>
   public class ViewLevelNotFoundException : CloudException
   {
      /// <summary>
      /// Gets the Id of the <see cref="ICIEntity"/> that was not found in the Cloud Server.
      /// </summary>
      public string Id { [DebuggerStepThrough] get { return _id; } } private readonly string _id;

      /// <summary>
      /// Gets the DMTF View Level of the <see cref="ICIEntity"/> that was not found in the Cloud Server.
      /// </summary>
      public CIViewLevel ViewLevel { [DebuggerStepThrough] get { return _viewLevel; } } private readonly CIViewLevel _viewLevel;

      /// <summary>
      /// Initializes a new instance of the <c>ViewLevelNotFoundException</c> class With the specified Id and View Level of the <see cref="ICIEntity"/> that was not found in the Cloud Server. 
      /// </summary>
      /// <param name="id"></param>
      /// <param name="viewLevel"></param>
      /// <param name="inner"></param>
      public ViewLevelNotFoundException(string id, CIViewLevel viewLevel, CloudException inner = null)
         : base(string.Format(Strings.Views_ViewLevelNotFoundException_Msg, id, viewLevel), inner != null ? inner.Error : null, inner)
      {
         // As with the links case, a null inner yields a null Error while Id and ViewLevel are
         // always kept.
         _id = id;
         _viewLevel = viewLevel;
      }
   }

   #endregion
}
