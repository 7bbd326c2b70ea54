using System;

namespace TalbeVio.Schema {

    /// <summary>
    /// Allows a method, property or field to be used as the identity of an object. And ensure that the object is initialized with a id. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    class SchemaObjectIdentityAttribute : Attribute
    {
    }
}
