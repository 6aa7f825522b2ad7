/*
 * Marks sheet data types and lets an object hold one as Data.
 */
using UnityEngine;

namespace CyvaVan.Data
{
    public interface ISheetData
    {
    }

    public interface IWithData<T> where T : ISheetData
    {
        T Data { get; set; }
    }
}
