/*
 * Serialises a request to XML after rounding its numeric report values to fixed precisions. The
 * constructor fills one ReportFormatProvider with per-type rounding delegates, and Serialise hands
 * that provider to a SchemaRequestValueFormatter before writing the request out. Each delegate
 * changes the report object in place and returns the same instance. The XML is then reparsed into
 * an XmlDocument and passed to ApplicationSecurity.Sign, whose result is returned as a string.
 */
#region

using System.Xml;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;

#endregion

namespace TalbeVio.Reports.Schema
{
	class XMLReportProvider : SchemaReportProvider
	{
		/// <summary>
		/// Created anew by BuildAndAddProviders and only read afterwards by Serialise, so each
		/// instance keeps the one set of rules built in its constructor.
		/// </summary>
		private ReportFormatProvider _formatProvider;

		#region IExReportWriter Members

		public override string Extension => "xml";

		/// <summary>
		/// The providers are registered here, so any Serialise call on a constructed instance
		/// already has its full set of rounding rules.
		/// </summary>
		public XMLReportProvider(IDocumentEntityReader reader)
		{
			EntityReader = reader;

			BuildAndAddProviders();
		}
		public override string Serialise(TalbeVioRequest request)
		{
			// format the output!
			var formatter = new SchemaRequestValueFormatter(_formatProvider, new[] { System.TypeCode.Double });
			// Rounding has to happen before OverseerSchemaIO.Serialise, because the text written
			// out is what gets reparsed and signed.
			formatter.Format(request);

			var sw = OverseerSchemaIO.Serialise(request);
			var xmlDocument = new XmlDocument();
			// With no resolver, LoadXml cannot fetch external DTDs or entities while reparsing the
			// serialised text.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(sw.ToString());

			// The XML is rebuilt as an XmlDocument only so it can be handed to the signing call.
			return ApplicationSecurity.Sign(xmlDocument).ToString();
		}
		#endregion
		#region Format builders and defaults for each Proper nutrient report

		#region Release helpers
		/// <summary>
		/// Order matters only in that every provider must be registered before the first Serialise
		/// call.
		/// </summary>
		private void BuildAndAddProviders()
		{
			_formatProvider = new ReportFormatProvider();
			RegisterAnalysisFormatProviders();
			RegisterScenarioFormatProviders();
			RegisterBlockFormatProviders();
			_formatProvider.RegisterProvider(new NutrientBudgetWaterLeachingProvider());
			_formatProvider.RegisterProvider(new NutrientLineFormatProvider());
			// Chart points keep one decimal place on Y only; the point's other members are left as
			// they are.
			_formatProvider.RegisterProvider(new GenericFormatProvider<LineChartPointReportType>(obj =>
			{
				obj.Y = obj.Y.Round(1);
				return obj;
			})
				);
			// A rule for plain doubles, with Round using its own default precision.
			_formatProvider.RegisterProvider(new GenericFormatProvider<double>(obj => (double)obj.Round()));
		}

		#region Analysis

		/// <summary>
		/// In these reports most values use Round's default precision, while loss-to-water figures
		/// keep one decimal place.
		/// </summary>
		private void RegisterAnalysisFormatProviders()
		{
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<AnalysisPhosphorusReportType>(obj =>
				{
					obj.InputFertiliser.Value = obj.InputFertiliser.Value.Round();
					obj.InputSupplements.Value = obj.InputSupplements.Value.Round();
					obj.InputOther.Value = obj.InputOther.Value.Round();
					obj.SoilLossRisk.Value = obj.SoilLossRisk.Value.Round();
					obj.FertiliserLossRisk.Value = obj.FertiliserLossRisk.Value.Round();
					obj.EffluentLossRisk.Value = obj.EffluentLossRisk.Value.Round();
					obj.PSurplus.Value = obj.PSurplus.Value.Round();

					obj.LossToWater.Value = obj.LossToWater.Value.Round(1);
					obj.LossFromEffluentPond.Value = obj.LossFromEffluentPond.Value.Round(1);
					
					return obj;
				})
				);
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<AnalysisNitrogenReportType>(obj =>
				{
					obj.InputClover.Value = obj.InputClover.Value.Round();
					obj.InputFertiliser.Value = obj.InputFertiliser.Value.Round();
					obj.InputOther.Value = obj.InputOther.Value.Round();
					obj.LossToWater.Value = obj.LossToWater.Value.Round();
					obj.LossFromEffluentPond.Value = obj.LossFromEffluentPond.Value.Round();
					// N2O emissions stay at one decimal place, unlike the other nitrogen figures.
					obj.N2OEmissions.Value = obj.N2OEmissions.Value.Round(1);
					obj.PastoralFromSurplus.Value = obj.PastoralFromSurplus.Value.Round();
					obj.PastoralConversionEfficency.Value = obj.PastoralConversionEfficency.Value.Round();

					return obj;
				})
				);
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<AnalysisFootprintUnitsReportType>(obj =>
				{
					obj.C02.Dairy = obj.C02.Dairy.Round();
					obj.C02.Sheep = obj.C02.Sheep.Round();
					obj.C02.Beef = obj.C02.Beef.Round();
					obj.C02.Deer = obj.C02.Deer.Round();
					obj.C02.DairyGoats = obj.C02.DairyGoats.Round();
					obj.C02.OtherAnimals = obj.C02.OtherAnimals.Round();
					obj.C02.FruitCrop = obj.C02.FruitCrop.Round();
					obj.C02.Vegetable = obj.C02.Vegetable.Round();
					// ExportedSupplement is the only footprint value rounded more finely: 2 for
					// C02 here and 1 for Energy below.
					obj.C02.ExportedSupplement = obj.C02.ExportedSupplement.Round(2);

					obj.Energy.Dairy = obj.Energy.Dairy.Round();
					obj.Energy.Sheep = obj.Energy.Sheep.Round();
					obj.Energy.Beef = obj.Energy.Beef.Round();
					obj.Energy.Deer = obj.Energy.Deer.Round();
					obj.Energy.DairyGoats = obj.Energy.DairyGoats.Round();
					obj.Energy.OtherAnimals = obj.Energy.OtherAnimals.Round();
					obj.Energy.FruitCrop = obj.Energy.FruitCrop.Round();
					obj.Energy.Vegetable = obj.Energy.Vegetable.Round();
					obj.Energy.ExportedSupplement = obj.Energy.ExportedSupplement.Round(1);

					return obj;
				})
				);
			// Passes GHG product reports through unchanged.
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<AnalysisGHGProductReportType>(obj =>
				{
					return obj;
				})
				);
		}

		#endregion

		#region Scenario

		private void RegisterScenarioFormatProviders()
		{
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<ScenarioPhosphorusReportType>(obj =>
				{
					obj.TotalLost = obj.TotalLost.Round();
					if (obj.LostToWater != double.NaN)
					{
						obj.LostToWater = obj.LostToWater.Round(1);
					}
					obj.OtherSources = obj.OtherSources.Round();
					obj.Riparian = obj.Riparian.Round();
					obj.FarmLostToWater = obj.FarmLostToWater.Round(1);
					obj.TotalFarmOutput = obj.TotalFarmOutput.Round();
					return obj;
				})
				);
			// Only the pastoral effluent 150kg requirement value is rounded; the rest of the
			// summary is untouched.
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<ScenarioSummaryReportType>(obj =>
				{
					obj.PastoralEffluent.AchieveRequirement150kg.Value =
										obj.PastoralEffluent.AchieveRequirement150kg.Value.Round();
					return obj;
				})
				);
		}

		#endregion

		#region Block

		/// <summary>
		/// Urine leaching series are month lists and nutrient lines, so they go through the
		/// RoundAndUpdate helpers instead of being assigned one field at a time.
		/// </summary>
		private void RegisterBlockFormatProviders()
		{
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<UrineNitrogenLeachingType>(obj =>
				{
					// Moisture keeps 2 decimal places; the other four series use the helpers'
					// default of 0.
					RoundAndUpdate(obj.Moisture, 2);
					RoundAndUpdate(obj.NitrogenAdded);
					RoundAndUpdate(obj.NitrogenLeached);
					RoundAndUpdate(obj.Uptake);
					RoundAndUpdate(obj.WaterMovement);
					return obj;
				})
				);
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<BlockNitrogenReportType>(obj =>
				{
					obj.TotalLost = obj.TotalLost.Round();
					obj.LostToWater = obj.LostToWater.Round();
					if (obj.Drainage != double.NaN)
					{
						obj.Drainage = obj.Drainage.Round(1);
					}
					obj.Surplus = obj.Surplus.Round();
					obj.Added = obj.Added.Round();

					return obj;
				})
				);
			_formatProvider.RegisterProvider(
				new GenericFormatProvider<BlockPhosphorusReportType>(obj =>
				{
					obj.TotalLost = obj.TotalLost.Round();
					obj.LostToWater = obj.LostToWater.Round(1);

					return obj;
				})
				);
		}

		/// <summary>
		/// Rounds each month's Number in place; an empty list is left as it is.
		/// </summary>
		void RoundAndUpdate(System.Collections.Generic.List<MonthValueType> items, int decimalPlaces = 0)
		{
			foreach (var monthValueType in items)
			{
				monthValueType.Number = monthValueType.Number.Round(decimalPlaces);
			}
		}
		/// <summary>
		/// Walks every NutrientEnum member, not just the ones that have data, so ListOfNutrients
		/// must give an entry for each member.
		/// </summary>
		void RoundAndUpdate(NutrientBudgetLineType items, int decimalPlaces = 0)
		{
			foreach (NutrientEnum val in System.Enum.GetValues(typeof(NutrientEnum)))
			{
				// The result is used without a null check.
				var nutrient = items.ListOfNutrients.Get(val);
				nutrient.Value = nutrient.Value.Round(decimalPlaces);
			}
		}

		#endregion
		#endregion

		#endregion
	}
}
