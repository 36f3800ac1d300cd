// Stands in for the Android host's Java bindings (Mono.Android: Java.Lang, Java.IO): plain .NET objects and files.
using System;

namespace Java.Lang
{
    /// <summary>Base of every object the host hands out (services, parcelables, receivers).</summary>
    public class Object
    {
    }

    /// <summary>A class token, as passed to Intent.GetParcelableExtra.</summary>
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }
    }
}

namespace Java.IO
{
    /// <summary>A path on this machine's file system.</summary>
    public class File : Java.Lang.Object
    {
        private readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public File(File dir, string name)
        {
            path = System.IO.Path.Combine(dir.path, name);
        }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(path); }
        }

        public File AbsoluteFile
        {
            get { return new File(AbsolutePath); }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(path); }
        }

        public bool Delete()
        {
            if (!System.IO.File.Exists(path)) return false;
            System.IO.File.Delete(path);
            return true;
        }

        public override string ToString()
        {
            return path;
        }
    }
}
