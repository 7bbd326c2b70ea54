/*
 * Copies object graphs and calls NewID on each reached object that implements IObjectIDGeneration,
 * so the copy gets fresh IDs.
 */
using System;

namespace TalbeVio.Schema
{
    public class OverseerObjectIDReplication : TalbeVio.Schema.IO.ObjectReplication
    {
        public OverseerObjectIDReplication()
        {
            OnTraverseComplexObject = (context =>
            {
                var id = context.Object as IObjectIDGeneration;
                if (id != null)
                {
                    id.NewID();
                }
                context.CanTraverse = IsNotCoreType(context.Object.GetType());
            });
        }

        private bool IsNotCoreType(Type type)
        {
            // Stops descent into strings, primitives, decimal, DateTime and other types whose
            // TypeCode is not Object, and into plain object.
            return type != typeof(object) && Type.GetTypeCode(type) == TypeCode.Object;
        }

    }
}
