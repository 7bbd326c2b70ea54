/*
 * An XmlSerializer whose Serialize hook rounds a NutrientItemType's value before writing it.
 */
using TalbeVio.Schema;
using System;
using System.Xml.Serialization;

namespace TalbeVio.Schema.IO
{
	/// <summary>
	/// Overrides the Xml serializer to ensure realible estimates
	/// </summary>
	public class OverseerXmlSerializer : XmlSerializer
	{
		public OverseerXmlSerializer(Type type) : base(type) { }

		protected override void Serialize(object o, XmlSerializationWriter writer)
		{
			var nutrient = o as NutrientItemType;
			if (nutrient != null)
			{
				// Rounds in place, which changes the caller's object: H keeps two decimals and the
				// others keep one, with ties going to even, so 2.25 becomes 2.2.
				if (nutrient.Nutrient == NutrientEnum.H)
					nutrient.Value = Math.Round(nutrient.Value, 2, MidpointRounding.ToEven);
				else
					nutrient.Value = Math.Round(nutrient.Value, 1, MidpointRounding.ToEven);
			}

			base.Serialize(o, writer);
		}

		protected override XmlSerializationWriter CreateWriter()
		{
			// Adds nothing to the base writer.
			return base.CreateWriter();
		}

	}
}
