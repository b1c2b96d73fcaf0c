// Stand-in for the Teigha (ODA) .NET SDK, namespace Teigha.Runtime: only the members that the
// AlriLia library calls. It loads no real module; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using Teigha.GraphicsSystem;

namespace Teigha.Runtime
{
    /// <summary>
    /// The SDK's run-time scope. The real one starts and stops the SDK; the stand-in needs neither.
    /// </summary>
    public class Services : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Base of the SDK's objects. Disposing one does not destroy it, so it can still be used.
    /// </summary>
    public class RXObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A value held in a property dictionary.
    /// </summary>
    public class RxVariant
    {
        public object Value { get; private set; }

        public RxVariant(bool value)
        {
            Value = value;
        }

        public RxVariant(int value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Named properties of a device.
    /// </summary>
    public class Dictionary : RXObject
    {
        private readonly Dictionary<string, RxVariant> values = new Dictionary<string, RxVariant>();

        internal Dictionary(params string[] names)
        {
            foreach (string name in names)
                values[name] = null;
        }

        public bool Contains(string name)
        {
            return values.ContainsKey(name);
        }

        public void AtPut(string name, RxVariant value)
        {
            values[name] = value;
        }
    }

    /// <summary>
    /// Gives access to the module loader.
    /// </summary>
    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }

    /// <summary>
    /// Loads the SDK's modules. The stand-in has only its graphics module, whatever the name.
    /// </summary>
    public class DynamicLinker
    {
        public RXObject LoadModule(string moduleName, bool silent, bool increaseRefCount)
        {
            return new GsModule();
        }
    }

    /// <summary>
    /// A file opened for reading, as the SDK's loaders take it.
    /// </summary>
    public class FileStreamBuf : RXObject
    {
        public string FileName { get; private set; }

        public FileStreamBuf(string fileName)
        {
            using (File.OpenRead(fileName))
            {
            }
            FileName = fileName;
        }
    }
}
