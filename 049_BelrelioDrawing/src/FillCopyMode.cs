/*
 * How a copied fill relates to new bounds: no transform, transformed to them, or aligned to them.
 */
namespace Belrelio.Drawing;

public enum FillCopyMode
{
    NoTranform,
    TransformToNewBounds,
    AlignToNewBounds
}
