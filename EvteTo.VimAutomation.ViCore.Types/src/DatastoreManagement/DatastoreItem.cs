using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
	/// <summary>
	/// Classifies a datastore item so callers can tell folders, images and virtual machine files
	/// apart without parsing names.
	/// </summary>
	public enum DatastoreItemType
	{
		File,
		Folder,
		FloppyImageFile,
		IsoImageFile,
		VmConfigFile,
		VmDiskFile,
		VmLogFile,
		VmNvramFile,
		VmSnapshotFile,
		HiddenFile
	}

	/// <summary>
	/// A file or folder on a datastore, addressed both by folder path and by the bracketed full
	/// name.
	/// </summary>
	public interface DatastoreItem : VIObjectCore
	{
		/// <summary>
		/// Parent datastore
		/// </summary>
		string DatastoreId { get; }
		
		/// <summary>
		/// Parent datastore
		/// </summary>
		Datastore Datastore { get; }

		/// <summary>
		/// Name of the file, folder, etc.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Path of the folder to which the item belongs, similar to FullName but 
		/// without the datastore name in square brackets
		/// </summary>
		string FolderPath { get; }

		/// <summary>
		/// Full path to the item on a datastore
		/// </summary>
		string DatastoreFullPath { get; }

		/// <summary>
		/// Full path to the item on a datastore in short format, e.g. [Datastore] Folder/File
		/// </summary>
		string FullName { get; }

		/// <summary>
		/// Datastore Item type
		/// </summary>
		DatastoreItemType ItemType { get; }

		/// <summary>
		/// Date and time when the file was last written
		/// </summary>
		DateTime? LastWriteTime { get; }

		/// <summary>
		/// The only mutator on this read-only item, used to replace FullName after the item has
		/// been created.
		/// </summary>
		void SetFullName(string value);
	}
}
