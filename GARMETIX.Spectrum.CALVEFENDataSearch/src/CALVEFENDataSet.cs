/*
 * Builds a typed DataSet by hand: four tables whose columns are declared as name/type pairs, each
 * with its own DataRow subclass and an Add…Row method that fills a row by column position. The
 * shared TypedTable base makes every table create, cast and enumerate its own row type, so
 * indexers, foreach and GetChildRows results can be cast without checks. StatesRegions and Cities
 * are joined through StateID, so a state must be added before the cities that point to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Typed DataSet of search results (SiteTable, with SiteDetails row N describing SiteTable
    /// row N) and of the loaded states and their cities (StatesRegions, Cities).
    /// </summary>
    public partial class CALVEFENDataSet : DataSet
    {
        public SiteTableDataTable SiteTable { get; private set; }
        public SiteDetailsDataTable SiteDetails { get; private set; }
        public StatesRegionsDataTable StatesRegions { get; private set; }
        public CitiesDataTable Cities { get; private set; }

        public CALVEFENDataSet()
        {
            DataSetName = "CALVEFENDataSet";
            Tables.Add(SiteTable = new SiteTableDataTable());
            Tables.Add(SiteDetails = new SiteDetailsDataTable());
            Tables.Add(StatesRegions = new StatesRegionsDataTable());
            Tables.Add(Cities = new CitiesDataTable());
            // Relations.Add with two columns also creates constraints: a unique constraint on the
            // parent StateID and a foreign key on Cities.StateID. While constraints are enforced,
            // a city whose StateID matches no state row is rejected. GetCitiesRows looks the
            // relation up by this name.
            Relations.Add("StatesRegions_Cities", StatesRegions.Columns["StateID"], Cities.Columns["StateID"]);
        }

        /// <summary>
        /// Columns are given as name, type pairs in the order the Add…Row methods take them.
        /// Enumerates its rows as TRow, as a generated TypedTableBase does, without making users
        /// of the set reference System.Data.DataSetExtensions.
        /// </summary>
        public abstract class TypedTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
        {
            /// <summary>
            /// columns must hold an even number of items, alternating a string name and a Type. An
            /// odd count makes columns[i + 1] run past the end, and an item of the wrong type
            /// throws InvalidCastException. For example ("City", typeof(string), "StateID",
            /// typeof(int)) gives two columns in that order.
            /// </summary>
            protected TypedTable(string name, params object[] columns)
            {
                TableName = name;
                for (int i = 0; i < columns.Length; i += 2)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }

            public int Count { get { return Rows.Count; } }

            public TRow this[int index] { get { return (TRow)Rows[index]; } }

            /// <summary>
            /// This override and each table's NewRowFromBuilder override are what make the (TRow)
            /// casts in this class hold. A derived table without NewRowFromBuilder would produce
            /// plain DataRow objects, and those casts would throw.
            /// </summary>
            protected override Type GetRowType() { return typeof(TRow); }

            /// <summary>
            /// The search control's LINQ calls on StatesRegions, such as Select and FirstOrDefault,
            /// go through this enumerator.
            /// </summary>
            public IEnumerator<TRow> GetEnumerator() { return Rows.Cast<TRow>().GetEnumerator(); }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

            /// <summary>
            /// Values are matched to columns by position, so their order must follow the
            /// constructor's pairs, and more values than columns throws ArgumentException. The row
            /// stays detached until Rows.Add, so a row that fails a constraint there is not added
            /// to the table.
            /// </summary>
            protected TRow AddRow(params object[] values)
            {
                TRow row = (TRow)NewRow();
                row.ItemArray = values;
                Rows.Add(row);
                return row;
            }
        }

        public class SiteTableDataTable : TypedTable<SiteTableRow>
        {
            public SiteTableDataTable() : base("SiteTable",
                "SiteID", typeof(int), "Selected", typeof(bool), "GroupID", typeof(int), "Grouped", typeof(bool),
                "Source", typeof(string), "Distance", typeof(decimal), "Bearing", typeof(decimal), "License", typeof(string),
                "Frequency", typeof(decimal), "STC", typeof(string), "Latitude", typeof(decimal), "Longitude", typeof(decimal),
                "City", typeof(string), "State", typeof(string), "Band", typeof(int)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SiteTableRow(builder); }

            /// <summary>
            /// The parameters follow the declared column order because AddRow assigns by position.
            /// SiteTable has no key, so duplicate SiteID values are accepted.
            /// </summary>
            public SiteTableRow AddSiteTableRow(int SiteID, bool Selected, int GroupID, bool Grouped, string Source, decimal Distance, decimal Bearing, string License, decimal Frequency, string STC, decimal Latitude, decimal Longitude, string City, string State, int Band)
            {
                return AddRow(SiteID, Selected, GroupID, Grouped, Source, Distance, Bearing, License, Frequency, STC, Latitude, Longitude, City, State, Band);
            }
        }

        public class SiteTableRow : DataRow
        {
            internal SiteTableRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Getters cast the stored object directly, so reading a column that holds DBNull
            /// throws InvalidCastException. Columns without a property here are read through the
            /// string indexer.
            /// </summary>
            public int SiteID { get { return (int)this["SiteID"]; } set { this["SiteID"] = value; } }
            public int GroupID { get { return (int)this["GroupID"]; } set { this["GroupID"] = value; } }
            public bool Grouped { get { return (bool)this["Grouped"]; } set { this["Grouped"] = value; } }
            public string Source { get { return (string)this["Source"]; } set { this["Source"] = value; } }
            public string License { get { return (string)this["License"]; } set { this["License"] = value; } }
            public decimal Frequency { get { return (decimal)this["Frequency"]; } set { this["Frequency"] = value; } }
            public decimal Latitude { get { return (decimal)this["Latitude"]; } set { this["Latitude"] = value; } }
            public decimal Longitude { get { return (decimal)this["Longitude"]; } set { this["Longitude"] = value; } }
        }

        public class SiteDetailsDataTable : TypedTable<SiteDetailsRow>
        {
            public SiteDetailsDataTable() : base("SiteDetails",
                "AntHeight", typeof(decimal), "AntElevation", typeof(decimal), "LicenseExpiration", typeof(DateTime),
                "RCAMSL_V", typeof(decimal), "RCAMSL_H", typeof(decimal), "CallSign", typeof(string),
                "Power", typeof(decimal), "PowerV", typeof(decimal), "PowerH", typeof(decimal), "ERP", typeof(decimal)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SiteDetailsRow(builder); }

            /// <summary>
            /// No key or relation links these rows to SiteTable, so the row-for-row pairing holds
            /// only if both tables are filled in the same order.
            /// </summary>
            public SiteDetailsRow AddSiteDetailsRow(decimal AntHeight, decimal AntElevation, DateTime LicenseExpiration, decimal RCAMSL_V, decimal RCAMSL_H, string CallSign, decimal Power, decimal PowerV, decimal PowerH, decimal ERP)
            {
                return AddRow(AntHeight, AntElevation, LicenseExpiration, RCAMSL_V, RCAMSL_H, CallSign, Power, PowerV, PowerH, ERP);
            }
        }

        public class SiteDetailsRow : DataRow
        {
            internal SiteDetailsRow(DataRowBuilder builder) : base(builder) { }

            public decimal AntHeight { get { return (decimal)this["AntHeight"]; } set { this["AntHeight"] = value; } }
            public decimal AntElevation { get { return (decimal)this["AntElevation"]; } set { this["AntElevation"] = value; } }
        }

        public class StatesRegionsDataTable : TypedTable<StatesRegionsRow>
        {
            public StatesRegionsDataTable() : base("StatesRegions", "StateID", typeof(int), "State", typeof(string))
            {
                // With the default seed 0 and step 1, the first state added gets StateID 0, the
                // next 1, and so on. The primary key makes StateID unique but does not stop two
                // rows from having the same State name.
                Columns["StateID"].AutoIncrement = true;
                PrimaryKey = new DataColumn[] { Columns["StateID"] };
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StatesRegionsRow(builder); }

            public StatesRegionsRow AddStatesRegionsRow(string State)
            {
                // A null in the AutoIncrement column's position of ItemArray lets the table
                // generate the next StateID instead of storing null.
                return AddRow(null, State);
            }
        }

        public class StatesRegionsRow : DataRow
        {
            internal StatesRegionsRow(DataRowBuilder builder) : base(builder) { }

            public string State { get { return (string)this["State"]; } set { this["State"] = value; } }

            public CitiesRow[] GetCitiesRows()
            {
                // GetChildRows returns a plain DataRow array. Each element is a CitiesRow because
                // the Cities table builds only that type, so the casts hold. A state with no
                // cities gives an empty array.
                return Array.ConvertAll(GetChildRows("StatesRegions_Cities"), row => (CitiesRow)row);
            }
        }

        public class CitiesDataTable : TypedTable<CitiesRow>
        {
            public CitiesDataTable() : base("Cities", "City", typeof(string), "StateID", typeof(int)) { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CitiesRow(builder); }

            public CitiesRow AddCitiesRow(string City, StatesRegionsRow parentStatesRegionsRow)
            {
                // Copies the parent's generated StateID into the child column. A null parent
                // throws NullReferenceException, and the parent must already be in StatesRegions
                // for the foreign key to accept the city.
                return AddRow(City, parentStatesRegionsRow["StateID"]);
            }
        }

        public class CitiesRow : DataRow
        {
            internal CitiesRow(DataRowBuilder builder) : base(builder) { }

            public string City { get { return (string)this["City"]; } set { this["City"] = value; } }
        }
    }
}
