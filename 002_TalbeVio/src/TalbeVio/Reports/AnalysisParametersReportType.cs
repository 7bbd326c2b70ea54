/*
 * Parameter report tree: an analysis holds scenarios, a scenario holds sections, and a section
 * holds items that can hold further sections. Sections and items therefore alternate to any depth.
 * Each list property creates an empty list on first read, so callers can add without null checks.
 * Assigning null through a setter is undone by the next read, which puts a new empty list in its
 * place. Item subclasses carry a value, units, stock-reconciliation mobs or rows of nutrient
 * name/value pairs.
 */
using System.Collections.Generic;

namespace TalbeVio.Reports
{
    public class AnalysisParametersReportType
    {
        private List<ScenarioParametersReportType> scenariosField;

        public List<ScenarioParametersReportType> Scenarios
        {
            // The null-coalescing assignment stores the new list in the field, so later reads
            // return the same list rather than a fresh one.
            get { return scenariosField ?? (scenariosField = new List<ScenarioParametersReportType>()); }
            set { scenariosField = value; }
        }
    }



    public class ScenarioParametersReportType
    {
        private List<ParametersSectionReportType> sectionsField;

        public List<ParametersSectionReportType> Sections
        {
            get { return sectionsField ?? (sectionsField = new List<ParametersSectionReportType>()); }
            set { sectionsField = value; }
        }
    }

    public class ParametersSectionReportType
    {
        public string Title { get; set; }

        private List<ParametersSectionItemReportType> itemsField;

        public List<ParametersSectionItemReportType> Items
        {
            get { return itemsField ?? (itemsField = new List<ParametersSectionItemReportType>()); }
            set { itemsField = value; }
        }


        /// <summary>
        /// Adds to the lazily created Items list, so it works even if Items was never set.
        /// </summary>
        public void Add(ParametersSectionItemReportType item)
        {
            Items.Add(item);
        }


        /// <summary>
        /// A section cannot hold a section directly, so the child is wrapped in a new item with the
        /// default name, and that item is appended. Each call adds a separate wrapper item, even
        /// for the same child.
        /// </summary>
        public void Add(ParametersSectionReportType item)
        {
            this.CreateSubItem().Add(item);
        }



        /// <summary>
        /// The item is appended before it is returned, so the caller fills in a node that is
        /// already part of the tree.
        /// </summary>
        public ParametersSectionItemReportType CreateSubItem(string name = "")
        {
            var item = new ParametersSectionItemReportType() { Name = name };
            this.Add(item);
            return item;
        }
    }

    public class ParametersSectionItemReportType
    {
        private List<ParametersSectionReportType> sectionsField;

        public string Name { get; set; }

        public List<ParametersSectionReportType> Sections
        {
            get { return sectionsField ?? (sectionsField = new List<ParametersSectionReportType>()); }
            set { sectionsField = value; }
        }

        public void Add(ParametersSectionReportType item)
        {
            Sections.Add(item);
        }


        /// <summary>
        /// Like CreateSubItem one level down: the titled section is attached to this item first,
        /// then returned for filling.
        /// </summary>
        public ParametersSectionReportType CreateSection(string title)
        {
            ParametersSectionReportType section = new ParametersSectionReportType() { Title = title };
            this.Add(section);
            return section;
        }
    }

    /// <summary>
    /// Value is typed as object, so numbers, text or booleans can be stored without conversion.
    /// </summary>
    public class ParametersSectionItemNameValueReportType : ParametersSectionItemReportType
    {
        public object Value { get; set; }
    }

    public class ParametersSectionItemNameUnitValueReportType : ParametersSectionItemNameValueReportType
    {
        public object Units { get; set; }
    }

    /// <summary>
    /// Item that carries stock-reconciliation mob rows rather than nested content of its own.
    /// </summary>
    public class ParametersSectionItemStockReconciliationReportType : ParametersSectionItemReportType
    {
        private List<StockReconciliationMobReportType> mobsField;

        public List<StockReconciliationMobReportType> Mobs
        {
            get { return mobsField ?? (mobsField = new List<StockReconciliationMobReportType>()); }
            set { mobsField = value; }
        }
    }


    public class ParametersSectionNutrientListsReportType : ParametersSectionItemReportType
    {
        private List<ParametersSectionNutrientListReportType> nutrientListsField;

        public List<ParametersSectionNutrientListReportType> NutrientsLists
        {
            get { return nutrientListsField ?? (nutrientListsField = new List<ParametersSectionNutrientListReportType>()); }
            set { nutrientListsField = value; }
        }




        /// <summary>
        /// Appends an empty nutrient row to this item and returns it for the caller to populate
        /// with Add.
        /// </summary>
        public ParametersSectionNutrientListReportType NewRow()
        {
            ParametersSectionNutrientListReportType newRow = new ParametersSectionNutrientListReportType();
            this.Add(newRow);
            return newRow;
        }

        public void Add(ParametersSectionNutrientListReportType item)
        {
            NutrientsLists.Add(item);
        }
    }

    public class ParametersSectionNutrientListReportType
    {
        private List<ParametersSectionItemNameValueReportType> nutrientsField;

        public List<ParametersSectionItemNameValueReportType> Nutrients
        {
            get { return nutrientsField ?? (nutrientsField = new List<ParametersSectionItemNameValueReportType>()); }
            set { nutrientsField = value; }
        }

        /// <summary>
        /// Each call appends a new pair; adding the same name twice keeps both entries, and the
        /// double is boxed into Value.
        /// </summary>
        public void Add(string name, double value)
        {
            this.Nutrients.Add(new ParametersSectionItemNameValueReportType() { Name = name, Value = value });
        }
    }

    /// <summary>
    /// Most fields are object-typed, so a mob row can hold text, numbers or other values; Months is
    /// created lazily like the other lists.
    /// </summary>
    public class StockReconciliationMobReportType
    {
        private List<TalbeVio.Schema.MonthValueType> monthsField;

        public string MobName { get; set; }

        public object ClassName { get; set; }

        public object Breed { get; set; }

        public object DataInput { get; set; }

        public object MaximumWeight { get; set; }

        public object LiveWeightStart { get; set; }

        public object LiveWeightEnd { get; set; }

        public object CarcassWeight { get; set; }

        public object AgeStart { get; set; }

        public object Source { get; set; }

        public object Fate { get; set; }

        public object Sex { get; set; }

        public object Mated { get; set; }

        public List<TalbeVio.Schema.MonthValueType> Months
        {
            get { return monthsField ?? (monthsField = new List<TalbeVio.Schema.MonthValueType>()); }
            set { monthsField = value; }
        }
    }
}
