/*
 * Document type whose default toolbox group is "Common".
 */
using Belrelio.Serialization;
using Belrelio.Drawing;
namespace Belrelio.Diagrams;

[StoredClass("Diagrams.SimpleDrawingDocumentType")]
public class SimpleDrawingDocumentType : DocumentType
{
    public override string? DefaultToolboxGroupName => "Common";
}
