namespace TalbeVio.Schema.IO
{
	/// <summary>
	/// Describes the context of a replication 
	/// </summary>
	public class ObjectReplicationContext
	{
		/// <summary>
		/// Creates a new Context from an existing model object
		/// </summary>
		/// <param name="model"></param>
		public ObjectReplicationContext(object model)
		{
			Object = model;
		}
		/// <summary>
		/// The model object to update
		/// </summary>
		public object Object { get; private set; }
		/// <summary>
		/// Triggers replication into enumerables
		/// </summary>
		public bool CanTraverse { get; set; }
	}
}
