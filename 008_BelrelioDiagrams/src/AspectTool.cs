namespace Belrelio.Diagrams
{
}
