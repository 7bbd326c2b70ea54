/*
 * Converts requests to and from XML with XmlSerializer and, after reading a request, restores the
 * object links that the XML holds only as numeric IDs. The Serialise overloads all write into a
 * writer that reports UTF-8, so the XML declaration states that encoding. The full read path is
 * DeSerialise(string, ref TalbeVioRequest): it deserialises, then FixUpObjectReferences goes
 * through every scenario and assigns blocks, nutrient products, supplements, structures and
 * enterprises by looking up each stored ID in that scenario's resources, and then it passes the
 * raw input to IdGenerator. Any lookup that fails throws an exception, so one dangling or
 * duplicated ID stops the whole load.
 */
namespace TalbeVio.Schema.IO
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Linq;

    /// <summary>
    /// Class for serialising and deserialising requests to an talbevio
    /// </summary>
    public static class OverseerSchemaIO
    {
        public static StringWriter Serialise(TalbeVioRequest engine)
        {
            // Delegates to the generic overload. The serializer there is built from the object's
            // runtime type, not from T.
            return Serialise<TalbeVioRequest>(engine);
        }

        public static StringWriter Serialise<T>(T engine)
        {
            // A plain StringWriter reports UTF-16. Utf8StringWriter reports UTF-8, and the
            // XmlWriterSettings below copy that value into the XML declaration.
            StringWriter writer = new Utf8StringWriter();
            Serialise<T>(engine, ref writer);
            return writer;
        }

        public static void Serialise<T>(T engine, ref StringWriter writer)
        {
            XmlWriter xw = XmlWriter.Create(writer, new XmlWriterSettings { Encoding = writer.Encoding });
            // Using engine.GetType() means a derived object passed as its base type is written as
            // the derived type. A null engine throws NullReferenceException here.
            XmlSerializer xs = new XmlSerializer(engine.GetType());
            xs.Serialize(xw, engine);
        }

        /// <summary>
        /// Extension form for callers that already hold an XmlSerializer. It writes into a new
        /// UTF-8 writer in the same way as Serialise.
        /// </summary>
        public static StringWriter Serialize(this XmlSerializer xs, object engine)
        {
            StringWriter writer = new Utf8StringWriter();

            XmlWriter xw = XmlWriter.Create(writer, new XmlWriterSettings { Encoding = writer.Encoding });
            xs.Serialize(xw, engine);
            return writer;
        }

        public static object DeSerialise(string xml, Type objectType)
        {
            StringReader reader = new StringReader(xml);
            XmlSerializer xs = new XmlSerializer(objectType);
            // DTDs are ignored and no XmlResolver is set, so DTD content and external resources
            // named in the input are not processed or fetched.
            XmlReader xr = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
            // Returns an untyped object for the caller to cast. XmlSerializer reports malformed
            // input as an InvalidOperationException.
            return xs.Deserialize(xr);
        }

        public static void DeSerialise(string inputModel, ref TalbeVioRequest inputEngine)
        {
            inputEngine = DeSerialise(inputModel, typeof(TalbeVioRequest)) as TalbeVioRequest;
            // In the XML, rules carry only IDs such as ResourceID and BlockID. This call fills in
            // the matching object properties from those IDs before the request is returned.
            FixUpObjectReferences(ref inputEngine);

            IdGenerator.SetMinimumIdentity(inputModel, 0);
        }

        private static void FixUpObjectReferences(ref TalbeVioRequest inputEngine)
        {
            // Each lookup searches only the current scenario's resources, so an ID that refers to
            // a resource in a different scenario is not found.
            foreach (var scenario in inputEngine.Analysis.ListOfScenarios)
            {
                //Resolve fertiliser nutrient product references
                foreach (FertiliserApplicationRuleType rule in scenario.Management.ListOfFertiliserApplicationManagementRules)
                {
                    // Single throws InvalidOperationException when there is no product with the ID
                    // and also when there is more than one, so duplicate product IDs are rejected
                    // as well as missing ones.
                    rule.NutrientProduct =
                        scenario.Resources.ListOfNutrientProducts.Single(p => p.ID == rule.ResourceID);

                    rule.Block = GetBlock(rule.BlockID, scenario);
                }

                foreach (SupplementManagementRuleType rule in scenario.Management.ListOfSupplementManagementRules)
                {
                    // The three type checks are separate ifs, not else-ifs, so a rule whose type
                    // passes more than one check gets each of the matching links set.
                    if (rule is SupplementAmountRuleType)
                    {
                        SupplementAmountRuleType amountRule = rule as SupplementAmountRuleType;
                        amountRule.Supplement = (scenario.Resources.ListOfSupplements.Single(p => p.ID == amountRule.SupplementID));
                    }
                    if (rule is FeedSupplementOnStructureRuleType)
                    {
                        FeedSupplementOnStructureRuleType structureRule = rule as FeedSupplementOnStructureRuleType;
                        structureRule.Structure = (scenario.Resources.ListOfStructures.Single(p => p.ID == structureRule.StructureID));
                    }
                    if (rule is HarvestSupplementRuleType)
                    {
                        HarvestSupplementRuleType hsRule = rule as HarvestSupplementRuleType;
                        hsRule.Block = GetBlock(hsRule.BlockID, scenario);
                    }
                }

                foreach (StockManagementRuleType rule in scenario.Management.ListOfStockManagementRules)
                {
                    // Every stock rule gets its enterprise first. Rules on a structure then also
                    // get their structure.
                    rule.Enterprise = GetEnterprise(rule.EnterpriseID, scenario);

                    if (rule is StructureStockManagementRuleType)
                    {
                        StructureStockManagementRuleType structureRule = rule as StructureStockManagementRuleType;
                        structureRule.Structure = ((scenario.Resources.ListOfStructures.Single(p => p.ID == structureRule.StructureID)));
                    }
                }

                //Resolve reference parameters that are not straight required IDs
                
                //Vectors with values and block references
                foreach (var vector in scenario.Management.ListOfOtherManagementRules.OfType<BlockManagementRuleType>())
                {
                    // This calls Single directly, not GetBlock, but the effect is the same: a
                    // missing or duplicated block ID throws.
                    vector.Block = scenario.Resources.ListOfBlocks.Single(p => p.ID == vector.BlockID);
                }

                //Supplement that has been fed to an enterprise but now resolved to an actual fed enterprise
                foreach (var vector in scenario.Management.ListOfOtherManagementRules.OfType<SupplementFedToEnterpriseTimingRuleType>())
                {
                    // For these timing rules, ResourceID is treated as an enterprise ID.
                    vector.Enterprise = GetEnterprise(vector.ResourceID, scenario);
                }

                foreach (var vector in scenario.Management.ListOfSupplementManagementRules.OfType<SupplementFedOnBlockTimingRuleType>())
                {
                    // Here ResourceID is treated as a block ID. The same property name points to a
                    // different kind of resource depending on the rule type.
                    vector.Block = GetBlock(vector.ResourceID, scenario);
                }

                //Animal health products have an enterprise reference which links the application to the enterprise
                foreach (var animalHealthRule in scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts)
                {
                    animalHealthRule.Enterprise = GetEnterprise(animalHealthRule.EnterpriseID, scenario);
                }

                foreach (var cropBlock in scenario.Resources.ListOfBlocks.OfType<ArableCropBlockType>())
                {
                    // Links the enterprise for each prior-grazing event on every arable crop block
                    // in the scenario.
                    foreach (var grazingEvent in cropBlock.CropPriorGrazing.ListOfCropGrazedByEnterprises)
                    {
                        grazingEvent.Enterprise = GetEnterprise(grazingEvent.EnterpriseID, scenario);
                    }
                }

                foreach (var cropBlock in scenario.Management.ListOfOtherManagementRules.OfType<CropRotationManagementRuleType>())
                {
                    foreach (var cropDetails in cropBlock.ListOfCropDetailMonths)
                    {
                        foreach (var grazingEvent in cropDetails.CropDefoliationGrazing.ListOfCropGrazedByEnterprises)
                        {
                            grazingEvent.Enterprise = GetEnterprise(grazingEvent.EnterpriseID, scenario);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses Single, so a missing or duplicated block surfaces as LINQ's
        /// InvalidOperationException, not the InvalidDataException that GetEnterprise throws.
        /// </summary>
        private static BlockType GetBlock(int id, OverseerAnalysisTypeScenario scenario)
        {
            return scenario.Resources.ListOfBlocks.Single(p => p.ID == id);
        }

        private static LivestockEnterpriseType GetEnterprise(int id, OverseerAnalysisTypeScenario scenario)
        {
            // SingleOrDefault returns null only when there is no match. Two enterprises with the
            // same ID still throw InvalidOperationException.
            LivestockEnterpriseType enterprise = scenario.Resources.ListOfEnterprises.SingleOrDefault(p => p.ID == id);
            if (enterprise == null)
            {
                // Turns the missing case into an error that names the ID. For example, if ID 7 is
                // absent, the message says an enterprise has been defined with an ID of 7 but does
                // not exist on the scenario.
                throw new InvalidDataException(string.Format("An enterprise has been defined with an ID of {0}" +
                    " but this enterprise does not exist on the scenario", id));
            }
            return enterprise;
        }
    }

    /// <summary>
    /// Simple extension to provide an UTF-8 based string writer
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        /// <summary>
        /// Only the reported encoding changes, which is what the XmlWriter puts in the declaration.
        /// The text itself is still held as a .NET string.
        /// </summary>
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
    }
}
