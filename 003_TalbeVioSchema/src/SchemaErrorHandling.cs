using System;
using System.Collections.Generic;

namespace TalbeVio.Schema
{
    /// <summary>
    /// Base class for holding a key value
    /// </summary>
    public class ErrorKeyValue
    {
        /// <summary>
        /// the key the schema will use when referencing a node
        /// </summary>
        public string SchemaKey { get; private set; }

        /// <summary>
        /// the key used to lookup when trying to convert the reference to the schema value
        /// </summary>
        public string MapKey { get; private set; }

        /// <summary>
        /// error message if validation fails relating to this key
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// A single shared empty instance. It is returned by every Null() call and cannot be
        /// changed because all setters are private.
        /// </summary>
        private static ErrorKeyValue _nullKey;
            
        static ErrorKeyValue()
        {
            _nullKey = new ErrorKeyValue("", "", "");            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorKeyValue" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        public ErrorKeyValue(string key, string keyMapping)
            : this (key, keyMapping, "")
        {            

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorKeyValue" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        /// <param name="defaultMessage">The default message.</param>
        public ErrorKeyValue(string key, string keyMapping, string defaultMessage)
        {
            SchemaKey = key;
            MapKey = keyMapping;
            ErrorMessage = defaultMessage;
        }
        /// <summary>
        /// A null instance of a error key
        /// <para/>
        /// Every string is going to be a empty value
        /// </summary>
        public static ErrorKeyValue Null()
        {
            // Returns the same object every time, so callers can compare by reference. Every
            // string on it is empty.
            return _nullKey;
        }

    }

    /// <summary>
    /// a Dictionary of <c>ErrorKeyValues</c> used to hold the key information between the Mapping and the error lookup
    /// </summary>
    public sealed class ErrorValueDictionary
    {
        /// <summary>
        /// Keys are compared case-sensitively, using the default string comparer.
        /// </summary>
        private Dictionary<string, ErrorKeyValue> _dictionary = new Dictionary<string, ErrorKeyValue>();
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorValueDictionary" /> class.
        /// </summary>
        public ErrorValueDictionary() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorValueDictionary" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        public ErrorValueDictionary(string key, string keyMapping)
            : this(key, keyMapping, "")
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorValueDictionary" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        /// <param name="defaultMessage">The default message.</param>
        public ErrorValueDictionary(string key, string keyMapping, string defaultMessage)
        {
            Add(key, keyMapping, defaultMessage);
        }
        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        public ErrorValueDictionary Add(string key, string keyMapping)
        {
            return Add(key, keyMapping, "");            
        }
        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyMapping">The key mapping.</param>
        /// <param name="defaultMessage">The default message.</param>
        public ErrorValueDictionary Add(string key, string keyMapping, string defaultMessage)
        {
            return Add(new ErrorKeyValue(key, keyMapping, defaultMessage));
            
        }
        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <exception cref="NullReferenceException">Key supplied must be not null or empty</exception>
        public ErrorValueDictionary Add(ErrorKeyValue key)
        {
            // A null argument throws before this check, when SchemaKey is read.
            if (string.IsNullOrEmpty(key.SchemaKey))
            {
                throw new NullReferenceException("Key supplied must be not null or empty");
            }
            // A duplicate SchemaKey throws ArgumentException from Dictionary.Add, and the existing
            // entry is kept.
            _dictionary.Add(key.SchemaKey, key);

            // Returns this, so adds can be chained.
            return this;
        }
        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        public ErrorKeyValue Get(string key)
        {
            // An unknown key yields the shared Null() instance rather than throwing. A null key
            // throws ArgumentNullException.
            if (_dictionary.ContainsKey(key))
            {
                return _dictionary[key];    
            }           
            return ErrorKeyValue.Null();
        }
    }
}
