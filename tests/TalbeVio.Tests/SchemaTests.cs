/*
 * Checks that the farm document and a model request pass schema validation, load into typed
 * objects, and serialise back to XML that validates and reloads with the same values. Loading
 * resolves ids, so rules point to the very block, product and enterprise objects of the scenario.
 * Failures are covered too: a wrong root or namespace fails validation, an unknown enterprise id
 * throws while loading, and rule breaches are recorded through an IErrorContainer instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    public class SchemaTests
    {
        static string FarmDocument()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"));
        }

        static TalbeVioRequest Load(string xml)
        {
            TalbeVioRequest request = null;
            OverseerSchemaIO.DeSerialise(xml, ref request);
            return request;
        }

        [Fact]
        public void FarmDocumentValidatesLoadsWithItsReferencesAndSerialisesBack()
        {
            var xml = FarmDocument();
            // Message is read straight after Validate and gives the reason when it fails.
            Assert.True(OverseerXmlValidation.Validate(xml), OverseerXmlValidation.Message);

            var scenario = Load(xml).Analysis.ListOfScenarios.Single();
            var block = Assert.IsType<PastoralBlockType>(scenario.Resources.ListOfBlocks.Single());
            var herd = Assert.IsType<DairyEnterpriseType>(scenario.Resources.ListOfEnterprises.Single());
            var fertiliser = scenario.Management.ListOfFertiliserApplicationManagementRules.Single();
            // Same checks reference equality, so the rule holds the scenario's block object and
            // not an equal copy.
            Assert.Same(block, fertiliser.Block);
            Assert.Same(scenario.Resources.ListOfNutrientProducts.Single(), fertiliser.NutrientProduct);
            Assert.Same(herd, scenario.Management.ListOfStockManagementRules.Single().Enterprise);

            // A fresh load is serialised, so the written text comes from an object graph separate
            // from the one checked above.
            var written = OverseerSchemaIO.Serialise(Load(xml)).ToString();
            Assert.True(OverseerXmlValidation.Validate(written), OverseerXmlValidation.Message);
            var again = Load(written).Analysis.ListOfScenarios.Single();
            Assert.Equal(100, again.Resources.ListOfBlocks.Single().Area_ha);
            var cows = ((DairyEnterpriseType)again.Resources.ListOfEnterprises.Single()).PeakCowNumbers;
            Assert.Equal(280, cows.Amount);
            Assert.Equal(DairyBreedEnum.FxJcross, cows.Breed);
            // Area, cow numbers, breed and the June grazing-off month must survive the write and
            // reload.
            Assert.Equal(MonthEnum.June, ((WinterGrazingOffRuleType)again.Management.ListOfStockManagementRules.Single()).ListOfWinterGrazingOffMonths.Single().Month);
        }

        [Theory]
        [InlineData("<Farm xmlns=\"overseer.org.nz\" />", "Farm")]
        [InlineData("<TalbeVioRequest xmlns=\"other.example\" />", "TalbeVioRequest")]
        public void DocumentWithAnotherRootOrNamespaceFailsValidation(string xml, string element)
        {
            Assert.False(OverseerXmlValidation.Validate(xml));
            // The message names the element that was rejected.
            Assert.Contains(element, OverseerXmlValidation.Message);
        }

        [Fact]
        public void ReferenceToAMissingEnterpriseFailsWhileLoading()
        {
            // The rule with ID 50 is pointed at enterprise 99, which does not exist, so loading
            // throws with 99 in the message.
            var xml = FarmDocument().Replace("ID=\"50\" EnterpriseID=\"20\"", "ID=\"50\" EnterpriseID=\"99\"");
            var error = Assert.Throws<InvalidDataException>(() => Load(xml));
            Assert.Contains("99", error.Message);
        }

        /// <summary>
        /// Records only the keys of added errors; mappings and default messages come back empty,
        /// and IsValid stays true until an error is added.
        /// </summary>
        class Errors : IErrorContainer
        {
            public readonly List<string> Keys = new List<string>();
            public void AddKeyMapping(string key, string keyMapping, string defaultMessage) { }
            public string GetDefaultMessage(string key) { return string.Empty; }
            public string GetKeyMapping(string key) { return string.Empty; }
            public void AddError(string key, string errorMessage, ErrorTypeEnum type) { Keys.Add(key); }
            public bool IsValid { get { return Keys.Count == 0; } }
        }

        [Fact]
        public void HerdOfZeroPeakCowsIsReportedNotThrown()
        {
            // With zero peak cows, validation records the MilkingSolids key rather than throwing.
            var scenario = Load(FarmDocument().Replace("Amount=\"280\"", "Amount=\"0\"")).Analysis.ListOfScenarios.Single();
            var errors = new Errors();
            SchemaValidationHelper.Validate(scenario, scenario, errors, null);
            Assert.Contains("DairyEnterpriseType.MilkingSolids", errors.Keys);
        }

        [Fact]
        public void ModelRequestValidatesAndRoundTrips()
        {
            // Requests resets the default namespace to empty, while xsi:type names the request
            // type through the o prefix.
            const string xml = "<TalbeVioModelRequest xmlns=\"overseer.org.nz\" xmlns:o=\"overseer.org.nz\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<Requests xmlns=\"\"><Request xsi:type=\"o:ModelPastoralSoilTestRequest\" SoilGroup=\"Volcanic\" SoilOrder=\"Allophanic\" IsDairy=\"true\" /></Requests>"
                + "</TalbeVioModelRequest>";
            Assert.True(OverseerXmlValidation.Validate(xml), OverseerXmlValidation.Message);

            TalbeVioModelRequest request = null;
            OverseerModelRequestIO.DeSerialise(xml, ref request);
            TalbeVioModelRequest again = null;
            // Serialising and then loading into a new object must keep the request's type and
            // values.
            OverseerModelRequestIO.DeSerialise(OverseerModelRequestIO.Serialise(request).ToString(), ref again);

            var soilTest = Assert.IsType<ModelPastoralSoilTestRequest>(again.Requests.Single());
            Assert.Equal(SoilOrderEnum.Allophanic, soilTest.SoilOrder);
            Assert.True(soilTest.IsDairy);
        }

        [Fact]
        public void GrazingWithNoAnimalTypeOrCutAndCarryWithNoFateIsReported()
        {
            var errors = new Errors();
            // A standalone generalised animal type with no animal set, and a cut-and-carry
            // defoliation with no fate; both record their errors into the same container.
            new AnimalGrazingType { AnimalSource = AnimalSourceEnum.Standalonegeneralisedanimaltype }.ValidateGrazing(null, errors, null);
            new CropDefoliationGrazingType { DefoliationMethod = DefoliationMethodEnum.CutandCarry }.ValidateGrazing(null, errors, null);
            Assert.Contains("AnimalGrazingType.GeneralizedAnimal", errors.Keys);
            Assert.Contains("CropDefoliationGrazingType.DefoliationFate", errors.Keys);
        }
    }
}
