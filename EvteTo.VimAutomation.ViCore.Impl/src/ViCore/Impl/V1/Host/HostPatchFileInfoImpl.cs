/*
 * Represents a local file and the files attached to it as a tree. Construction requires an
 * existing path, FileInfo supplies the name, size and directory, and TotalFileSize adds this
 * file's size to the totals of all children added through AddFile, recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   internal class HostPatchFileInfoImpl
   {
      #region Properties

      private readonly string _fullName;
      private readonly FileInfo _fileInfo;
      private readonly List<HostPatchFileInfoImpl> _files;

      public string FileName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _fileInfo.Name; }
      }

      public string FullName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _fullName; }
      }

      public long FileSize
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _fileInfo.Length; }
      }

      public string ParentPath
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _fileInfo.DirectoryName; }
      }

      public List<HostPatchFileInfoImpl> Files
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _files; }
      }

      /// <summary>
      /// Recurses through the whole tree. For example, a 100-byte file with children of 20 and 30
      /// bytes, where the 30-byte child has its own 5-byte child, totals 155.
      /// </summary>
      public long TotalFileSize
      {
         get 
         {
            long result = FileSize;
            if (Files.Count > 0)
            {
               foreach (HostPatchFileInfoImpl childFile in Files)
               {
                  result += childFile.TotalFileSize;
               }
            }
            return result;
         }
      }

      #endregion

      #region Constructor

      /// <summary>
      /// A null, empty or non-existent path throws ArgumentException. Existence is checked only
      /// here, when the object is constructed.
      /// </summary>
      internal HostPatchFileInfoImpl(string fileName)
      {
         if (string.IsNullOrEmpty(fileName) ||
             !File.Exists(fileName))
         {
            throw new ArgumentException("Invalid/nonexisting file name: " + fileName);
         }
         _fullName = fileName;
         _fileInfo = new FileInfo(_fullName);
         _files = new List<HostPatchFileInfoImpl>();
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// The child is validated by the same constructor, so a missing file throws and nothing is
      /// added to the list.
      /// </summary>
      internal void AddFile(string fileName)
      {
         _files.Add(new HostPatchFileInfoImpl(fileName));
      }

      #endregion

   }
}
