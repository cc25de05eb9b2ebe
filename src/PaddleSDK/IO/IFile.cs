/*
 * Declares file access: path, existence, raw string or typed reads and writes, and deletion.
 */
using System;

namespace PaddleSDK.IO
{
    interface IFile
    {
        String FilePath { get; }
        bool Exists { get; }
        void Write(String data);
        String Load();
        void Write<T>(T data);
        T Load<T>();
        void DeleteFile();
    }
}
