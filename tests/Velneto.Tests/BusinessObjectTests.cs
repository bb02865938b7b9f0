/*
 * Checks the select filter and SQL parameters that TableInfo builds for a child collection from
 * one Order row. OrderAndImages loads the Order table definition's child relation to Image into a
 * TableInfo and pairs it with an Image collection BOInfo; each test passes that row to one
 * TableInfo static method and compares the result. SqlCommand is taken from the assembly
 * referenced under the velneto alias.
 */
extern alias velneto;
using System.Data;
using System.Text;
using System.Xml;
using Velneto.RetailPlatform.BusinessObjects;
using Xunit;
using SqlCommand = velneto::System.Data.SqlClient.SqlCommand;

namespace Velneto.Tests
{
    // The business-object library (228): the select filter a child collection gets from its parent row.
    public class BusinessObjectTests
    {
        // An Order table whose child relation to Image says: Image.orderId = Order.id (unique key),
        // Image.ownerBOName = the parent BO's name (no parent column), Image.slot = Order.slot (not unique).
        static BOInfo[] OrderAndImages(out DataRow orderRow)
        {
            var orders = new DataTable("Order");
            orders.Columns.Add("id", typeof(string));
            orders.Columns.Add("slot", typeof(int));
            // The apostrophe in the id checks that the filter doubles single quotes inside a
            // quoted value.
            orderRow = orders.Rows.Add("O'Brien-1", 3);

            var doc = new XmlDocument();
            doc.LoadXml(
                "<TableDef Name='Order'><ChildRelations><ChildRelation ChildTableName='Image'>" +
                "<Column ParentColumn='id' ChildColumn='orderId' UniqueKey='Y'/>" +
                "<Column ChildColumn='ownerBOName' UniqueKey='y'/>" +
                "<Column ParentColumn='slot' ChildColumn='slot' UniqueKey='N'/>" +
                "</ChildRelation></ChildRelations></TableDef>");
            var orderTable = new TableInfo { m_dataTableName = "Order" };
            orderTable.ProcessConfigDataForOneTable(orders, doc.DocumentElement);

            // The BO name also has an apostrophe; it becomes the value of ownerBOName, the column
            // without a parent column.
            var order = new BOInfo { m_boName = "Customer's Order", m_tableInfo = orderTable };
            var images = new BOInfo { m_boName = "ImageCollection", m_isCollection = true, m_tableInfo = new TableInfo { m_dataTableName = "Image" } };
            return new[] { order, images };
        }

        [Fact]
        public void ChildFilterUsesUniqueKeysAndQuotesValues()
        {
            DataRow orderRow;
            BOInfo[] infos = OrderAndImages(out orderRow);
            var filter = new StringBuilder("kind='x'");

            // Only the UniqueKey columns are added ('Y' and 'y' both count), each after " AND "
            // and following the text already in the builder; slot is marked 'N' and is left out.
            TableInfo.AppendFilterString(infos[0], infos[1], orderRow, filter);

            Assert.Equal("kind='x' AND orderId='O''Brien-1' AND ownerBOName='Customer''s Order'", filter.ToString());
        }

        [Fact]
        public void ForeignKeyParamsTakeAllColumnsUnlessUniqueKeyOnly()
        {
            DataRow orderRow;
            BOInfo[] infos = OrderAndImages(out orderRow);
            var all = new SqlCommand();
            var unique = new SqlCommand();

            TableInfo.AddForeignKeyParams(infos[0], infos[1], orderRow, all, false);
            TableInfo.AddForeignKeyParams(infos[0], infos[1], orderRow, unique, true);

            // Without the unique-key restriction, slot is added too and takes the row's value 3;
            // with it there are two parameters, and ownerBOName takes the parent BO's name.
            Assert.Equal(3, all.Parameters.Count);
            Assert.Equal(3, all.Parameters["@slot"].Value);
            Assert.Equal(2, unique.Parameters.Count);
            Assert.Equal("Customer's Order", unique.Parameters["@ownerBOName"].Value);
        }

        [Fact]
        public void ChildTableWithoutRelationFails()
        {
            DataRow orderRow;
            BOInfo[] infos = OrderAndImages(out orderRow);
            var other = new BOInfo { m_boName = "Frame", m_tableInfo = new TableInfo { m_dataTableName = "Frame" } };

            // Frame has no ChildRelation in Order's definition; Assert.Throws needs exactly
            // System.Exception, not a subclass.
            var e = Assert.Throws<System.Exception>(() => TableInfo.AppendFilterString(infos[0], other, orderRow, new StringBuilder()));
            Assert.Equal("AppendFilterString() failed!", e.Message);
        }
    }
}
