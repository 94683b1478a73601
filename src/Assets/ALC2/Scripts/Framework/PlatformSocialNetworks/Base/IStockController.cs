/*
 * Stock contract: a read request taking a showDialog flag, and a getter returning StockInfoBase.
 */
using UnityEngine;

public interface IStockController
{
    void ReadInfoAsync(bool showDialog);
    StockInfoBase GetInfo();
}
