/*
 * Lists the states a beziergon tool can be in.
 */
namespace Belrelio.Diagrams
{
    enum BeziergonToolMode
    {
        None,
        MovePoints,
        MoveBeziergon
    }
}
