/*
 * Deep-copies an object by serialising it and deserialising that text into a new instance of the
 * given type. It then walks the copy's public property graph, passing each reached object to an
 * optional callback that can stop descent below it.
 */
using System.Reflection;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections;

namespace TalbeVio.Schema.IO
{
    public class ObjectReplication
    {
        /// <summary>
        /// Runs once for each visited object, before its properties; setting CanTraverse to false
        /// on the context skips that object's children.
        /// </summary>
        public Action<ObjectReplicationContext> OnTraverseComplexObject { get; set; }

        public object Copy(object source, Type typeOfSource)
        {
            var serialisedSource = OverseerSchemaIO.Serialise(source);
            var copy = OverseerSchemaIO.DeSerialise(serialisedSource.ToString(), typeOfSource);
            NavigateObjectGraph(copy);
            return copy;
        }

        private void NavigateObjectGraph(object source)
        {
            if (OnTraverseComplexObject != null)
            {
                var context = new ObjectReplicationContext(source);
                OnTraverseComplexObject(context);
                if (context.CanTraverse == false)
                    return;
            }

            // Follows only readable, non-special-name, non-enum public instance properties, so
            // enum values are never visited.
            var complexProperties = from record in source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                            where record.CanRead &&
                                                  !record.IsSpecialName &&
                                                  record.PropertyType.IsEnum != true
                                            select record;

            foreach (var property in complexProperties)
            {
                // List-typed properties are walked element by element rather than visited as one
                // object.
                if (IsList(property.PropertyType))
                {
                    var elements = (IEnumerable)property.GetValue(source, null);
                    foreach (object element in elements)
                    {
                        NavigateObjectGraph(element);
                    }
                }
                else if (property.GetIndexParameters().Count() == 0)
                {
                    // Reached only for properties without index parameters, which GetValue can
                    // read with no index arguments; a null value ends the walk on that branch.
                    var value = property.GetValue(source, null);
                    if (value != null)
                        NavigateObjectGraph(value);
                }
            }
        }

        private static bool IsList(Type enumerable)
        {
            // True when the type implements IList<T> for some T, as List<T> does.
            return enumerable.GetInterfaces().Any(record => record.IsGenericType && record.GetGenericTypeDefinition() == typeof(IList<>));
        }
    }
}
