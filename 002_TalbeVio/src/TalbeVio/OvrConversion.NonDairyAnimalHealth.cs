/*
 * Copies salt-block and bulk mineral supplement data for the beef, sheep, deer and other-stock
 * enterprises from the flat _farmV6 record into the shared animal-health product list in
 * _resources. All four methods follow the same steps. Each finds the single enterprise of its type
 * and returns if there is none. It adds a salt block product for each of two numbered slots whose
 * type code is positive. It adds one bulk application product if any of six yearly totals is
 * positive. Enterprises must already be in ListOfEnterprises, and products are appended rather
 * than replaced, so a repeated call adds duplicates.
 */
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio
{
	internal partial class OvrConversion
	{
		/// <summary>
		/// Adds up to three products for the beef enterprise: two salt blocks and one bulk
		/// application. It reads only the beef-suffixed fields of _farmV6, and every product it
		/// creates carries the enterprise's ID.
		/// </summary>
		private void LoadBeefAnimalHealth()
		{
			// SingleOrDefault yields null when no beef enterprise exists and throws
			// InvalidOperationException when there are two or more, so the list must hold at most
			// one enterprise of this type. Only the ID is used afterwards, so the base type is
			// enough.
			LivestockEnterpriseType enterprise = _resources.ListOfEnterprises.OfType<BeefEnterpriseType>().SingleOrDefault();
			if (enterprise == null)
				return;

			// A type code of zero or below marks slot one as unused: no product is created, and
			// the slot's rate, nutrient and weight fields are ignored whatever they hold.
			if (_farmV6.saltblocktype_beef1 > 0)
			{
				SaltBlockProductType product;
				// The product is appended to the shared list in the same expression that creates
				// it, and its remaining fields are filled through the local variable afterwards.
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				// The stored numeric code is turned into a SaltBlockTypeEnum value by GetEnum,
				// which lives elsewhere in this class.
				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_beef1);
				product.NumberPerYear = _farmV6.saltblockrate_beef1;
				// Nutrients are appended in the fixed order N, P, K, S, Ca, Mg, Na, with one entry
				// each even when a value is zero. Every salt block therefore carries exactly seven
				// nutrient items.
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_beef1N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_beef1P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_beef1K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_beef1S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_beef1Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_beef1Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_beef1Na });
				product.SaltWeight = _farmV6.salt_beef1Wt;
			}

			// Slot two is tested independently of slot one. For example, codes 0 and 3 produce a
			// single salt block built only from the beef2 fields.
			if (_farmV6.saltblocktype_beef2 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_beef2);
				product.NumberPerYear = _farmV6.saltblockrate_beef2;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_beef2N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_beef2P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_beef2K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_beef2S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_beef2Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_beef2Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_beef2Na });
				product.SaltWeight = _farmV6.salt_beef2Wt;
			}

			// The bulk product is created when at least one of the six yearly totals is above
			// zero. For example, TotalSaltbeef = 40 with the other five at 0 gives one product
			// with Salt_kgYr 40 and five amounts of 0.
			if (_farmV6.TotalMgObeef > 0 || _farmV6.TotalMgClbeef > 0 || _farmV6.TotalMgSO4beef > 0 || _farmV6.TotalSaltbeef > 0 || _farmV6.TotalLimeFlourbeef > 0 || _farmV6.TotalPbeef > 0)
			{
				BulkProductApplicationProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new BulkProductApplicationProductType { EnterpriseID = enterprise.ID });
				product.EnterpriseID = enterprise.ID;

				// All six amounts are copied unconditionally, so a total that failed the positive
				// test is still stored with whatever value it has.
				product.MgOxide_kgYr = _farmV6.TotalMgObeef;
				product.MgSulphate_kgYr = _farmV6.TotalMgSO4beef;
				product.MgChloride_kgYr = _farmV6.TotalMgClbeef;
				product.Salt_kgYr = _farmV6.TotalSaltbeef;
				product.LimeFlour_kgYr = _farmV6.TotalLimeFlourbeef;
				product.Phosphate_kgYr = _farmV6.TotalPbeef;
			}
		}

		/// <summary>
		/// Does for the sheep enterprise what the beef method does: two optional salt blocks and
		/// one optional bulk product, all read from the sheep-suffixed fields.
		/// </summary>
		private void LoadSheepAnimalHealth()
		{
			// The same SingleOrDefault rule applies: no sheep enterprise means nothing is added,
			// and more than one throws.
			LivestockEnterpriseType enterprise = _resources.ListOfEnterprises.OfType<SheepEnterpriseType>().SingleOrDefault();
			if (enterprise == null)
				return;

			// Slot one is used only with a positive type code. Its rate, seven nutrients and
			// weight come from the sheep1 fields.
			if (_farmV6.saltblocktype_sheep1 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_sheep1);
				product.NumberPerYear = _farmV6.saltblockrate_sheep1;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_sheep1N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_sheep1P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_sheep1K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_sheep1S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_sheep1Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_sheep1Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_sheep1Na });
				product.SaltWeight = _farmV6.salt_sheep1Wt;
			}

			if (_farmV6.saltblocktype_sheep2 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				// The slot two code goes through GetEnum the same way as slot one; its nutrient
				// values come from the sheep2 fields in the same seven-item order.
				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_sheep2);
				product.NumberPerYear = _farmV6.saltblockrate_sheep2;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_sheep2N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_sheep2P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_sheep2K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_sheep2S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_sheep2Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_sheep2Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_sheep2Na });
				product.SaltWeight = _farmV6.salt_sheep2Wt;
			}

			// The test reads the magnesium totals in the order oxide, chloride, sulphate. Any
			// single positive total is enough to add the bulk product.
			if (_farmV6.TotalMgOsheep > 0 || _farmV6.TotalMgClsheep > 0 || _farmV6.TotalMgSO4sheep > 0 || _farmV6.TotalSaltsheep > 0 || _farmV6.TotalLimeFloursheep > 0 || _farmV6.TotalPsheep > 0)
			{
				BulkProductApplicationProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new BulkProductApplicationProductType { EnterpriseID = enterprise.ID });
				product.EnterpriseID = enterprise.ID;

				// The assignment order differs from the test order, but each total still lands on
				// its matching property: MgSO4 to MgSulphate_kgYr and MgCl to MgChloride_kgYr.
				product.MgOxide_kgYr = _farmV6.TotalMgOsheep;
				product.MgSulphate_kgYr = _farmV6.TotalMgSO4sheep;
				product.MgChloride_kgYr = _farmV6.TotalMgClsheep;
				product.Salt_kgYr = _farmV6.TotalSaltsheep;
				product.LimeFlour_kgYr = _farmV6.TotalLimeFloursheep;
				product.Phosphate_kgYr = _farmV6.TotalPsheep;
			}
		}

		/// <summary>
		/// Deer version of the same conversion, attaching products to the DeerEnterpriseType entry
		/// and reading the deer-suffixed fields.
		/// </summary>
		private void LoadDeerAnimalHealth()
		{
			// A missing deer enterprise ends the method before any _farmV6 field is read. A
			// duplicate deer enterprise throws from SingleOrDefault.
			LivestockEnterpriseType enterprise = _resources.ListOfEnterprises.OfType<DeerEnterpriseType>().SingleOrDefault();
			if (enterprise == null)
				return;

			// A positive deer1 code creates the first salt block. Otherwise that slot contributes
			// nothing, even when its nutrient fields are non-zero.
			if (_farmV6.saltblocktype_deer1 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_deer1);
				product.NumberPerYear = _farmV6.saltblockrate_deer1;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_deer1N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_deer1P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_deer1K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_deer1S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_deer1Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_deer1Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_deer1Na });
				product.SaltWeight = _farmV6.salt_deer1Wt;
			}

			if (_farmV6.saltblocktype_deer2 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_deer2);
				product.NumberPerYear = _farmV6.saltblockrate_deer2;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_deer2N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_deer2P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_deer2K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_deer2S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_deer2Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_deer2Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_deer2Na });
				product.SaltWeight = _farmV6.salt_deer2Wt;
			}

			// The bulk product is added for deer under the same any-positive rule, with at most
			// one bulk product per call.
			if (_farmV6.TotalMgOdeer > 0 || _farmV6.TotalMgCldeer > 0 || _farmV6.TotalMgSO4deer > 0 || _farmV6.TotalSaltdeer > 0 || _farmV6.TotalLimeFlourdeer > 0 || _farmV6.TotalPdeer > 0)
			{
				BulkProductApplicationProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new BulkProductApplicationProductType { EnterpriseID = enterprise.ID });
				product.EnterpriseID = enterprise.ID;

				product.MgOxide_kgYr = _farmV6.TotalMgOdeer;
				product.MgSulphate_kgYr = _farmV6.TotalMgSO4deer;
				product.MgChloride_kgYr = _farmV6.TotalMgCldeer;
				product.Salt_kgYr = _farmV6.TotalSaltdeer;
				product.LimeFlour_kgYr = _farmV6.TotalLimeFlourdeer;
				product.Phosphate_kgYr = _farmV6.TotalPdeer;
			}
		}

		/// <summary>
		/// Other-stock version, using OtherStockEnterpriseType and the other-suffixed fields. Like
		/// the others, it adds between zero and three products.
		/// </summary>
		private void LoadOtherAnimalHealth()
		{
			// Only an enterprise whose runtime type is OtherStockEnterpriseType or derives from it
			// matches here. Entries of the beef, sheep or deer types are skipped unless they
			// derive from it.
			LivestockEnterpriseType enterprise = _resources.ListOfEnterprises.OfType<OtherStockEnterpriseType>().SingleOrDefault();
			if (enterprise == null)
				return;

			if (_farmV6.saltblocktype_other1 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_other1);
				product.NumberPerYear = _farmV6.saltblockrate_other1;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_other1N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_other1P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_other1K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_other1S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_other1Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_other1Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_other1Na });
				product.SaltWeight = _farmV6.salt_other1Wt;
			}

			// Slot two for other stock is independent of slot one. With both codes positive, two
			// salt blocks are appended, slot one first.
			if (_farmV6.saltblocktype_other2 > 0)
			{
				SaltBlockProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new SaltBlockProductType { EnterpriseID = enterprise.ID });

				product.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_other2);
				product.NumberPerYear = _farmV6.saltblockrate_other2;
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_other2N });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_other2P });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_other2K });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_other2S });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_other2Ca });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_other2Mg });
				product.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_other2Na });
				product.SaltWeight = _farmV6.salt_other2Wt;
			}

			// If all six other-stock totals are zero or below, no bulk product is added, and the
			// method ends with only the salt blocks, if any.
			if (_farmV6.TotalMgOother > 0 || _farmV6.TotalMgClother > 0 || _farmV6.TotalMgSO4other > 0 || _farmV6.TotalSaltother > 0 || _farmV6.TotalLimeFlourother > 0 || _farmV6.TotalPother > 0)
			{
				BulkProductApplicationProductType product;
				_resources.AnimalHealth.ListOfAnimalHealthProducts.Add(product = new BulkProductApplicationProductType { EnterpriseID = enterprise.ID });
				product.EnterpriseID = enterprise.ID;

				// Each of the six yearly totals is copied into its kg-per-year property. Zeros are
				// kept rather than skipped.
				product.MgOxide_kgYr = _farmV6.TotalMgOother;
				product.MgSulphate_kgYr = _farmV6.TotalMgSO4other;
				product.MgChloride_kgYr = _farmV6.TotalMgClother;
				product.Salt_kgYr = _farmV6.TotalSaltother;
				product.LimeFlour_kgYr = _farmV6.TotalLimeFlourother;
				product.Phosphate_kgYr = _farmV6.TotalPother;
			}
		}
	}
}
