/*
 * Declares two contracts for loading a named table: one takes a CartLoader and exposes entries by
 * label or by index, and the other returns rows as object arrays and offers reset and move
 * operations.
 */
using Velneto.RetailPlatform.ShoppingCartLoader;

namespace AutomatedOrderTester
{
    internal interface IJobControlTable
    {
        bool Load(string tableName, CartLoader cartLoader);
        int NumberOfEntries { get;}
        TableEntry GetEntry(string label);
        TableEntry GetEntry(int index);
        void PopulateEntries();
    }
    public interface ILoadTable
    {
        bool Load(string tableName);

        bool FindTable(string tableName);

        string TableName { get; }

        int NumRows{ get;}

        object[] GetNextRow();

        void Reset();

        void MoveBack(int nRows);

        void MoveForward(int nRows);
    }
}
