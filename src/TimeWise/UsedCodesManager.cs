/*
 * Keeps a list of codes passed to Store, persisted in a binary file, so a code can be recognized
 * later. The constructor loads the list from the given folder and falls back to an empty list when
 * the file is missing, unreadable or holds unexpected types. Store appends to the in-memory list
 * and rewrites the whole file, and IsKnownCode scans that in-memory list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using TimeWiseUI.Properties;

namespace TimeWise
{
    public sealed class UsedCodesManager
    {
        [Serializable]
        private sealed class UsedCodes
        {
            private readonly List<string> _codes;

            public UsedCodes()
            {
                _codes = new List<string>();
            }

            public void Add(string code)
            {
                _codes.Add(code);
            }

            public IEnumerable<string> AllCodes => _codes;
        }

        /// <summary>
        /// Limits deserialization to the types in a UsedCodes graph; string[] is needed because
        /// List&lt;string&gt; serializes its internal array. Matching uses the full type name only
        /// and ignores the assembly name. Any other type throws, and the constructor's catch turns
        /// that into an empty list.
        /// </summary>
        private sealed class UsedCodesBinder : SerializationBinder
        {
            private static readonly Type[] AllowedTypes =
            {
                typeof(UsedCodes),
                typeof(List<string>),
                typeof(string[]),
                typeof(string)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (var type in AllowedTypes)
                {
                    if (type.FullName == typeName)
                    {
                        return type;
                    }
                }

                throw new SerializationException("Unexpected type in code information file: " + typeName);
            }
        }

        private readonly UsedCodes _usedCodes;
        private string PathToBillingInformationFile { get; set; }

        public UsedCodesManager(string pathToBillingInformation)
        {
            if (pathToBillingInformation == null)
            {
                throw new ArgumentNullException(nameof(pathToBillingInformation));
            }

            // For example, C:\Data becomes C:\Data\TimeWise CodeInformation.data.
            PathToBillingInformationFile = pathToBillingInformation + @"\TimeWise CodeInformation.data";

            if (File.Exists(PathToBillingInformationFile))
            {
                try
                {
                    BinaryFormatter bf = new BinaryFormatter { Binder = new UsedCodesBinder() };
                    using (var file = new FileStream(PathToBillingInformationFile, FileMode.Open))
                    {
                        _usedCodes = (UsedCodes)bf.Deserialize(file);
                    }
                }
                catch (Exception)
                {
                }
            }

            if (_usedCodes == null)
            {
                _usedCodes = new UsedCodes();
            }
        }

        public void Store(string code)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            // The code is added before writing, so if saving fails silently it stays known for
            // this instance but is absent after the next load. Duplicates are kept.
            _usedCodes.Add(code);
            try
            {
                using (var file = new FileStream(PathToBillingInformationFile, FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(file, _usedCodes);
                }
            }
            catch (Exception)
            {
            }
        }

        public bool IsKnownCode(string code)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            // Only 24-character codes are accepted here. Store has no such check, so stored codes
            // of other lengths can never match. Equals is an ordinal, case-sensitive comparison.
            if (code.Length != 24) throw new ArgumentOutOfRangeException(nameof(code));

            foreach (string c in _usedCodes.AllCodes)
            {
                if (c.Equals(code))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
