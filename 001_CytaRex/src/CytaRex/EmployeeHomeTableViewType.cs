/*
 * Enumerates two table view kinds: circulars and decisions.
 */
namespace CytaRex
{
    public enum EmployeeHomeTableViewType
    {
        EmployeeHomeTableViewCircularsType,
        EmployeeHomeTableViewdecisionsType
    }
}
