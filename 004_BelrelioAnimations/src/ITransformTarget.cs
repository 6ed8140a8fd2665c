namespace Belrelio.Animations
{
    /// <summary>
    /// What the transform service edits: one element, or several elements as one.
    /// </summary>
    public interface ITransformTarget : ISupportVisualTransform
    {
        Rectangle2D GetGlobalBoundingBox();

        Rectangle2D GetBoundingBoxInSelfSpace();

        void MovePivot(Vector2D delta);

        void SetPivot(Vector2D newPivot);

        Vector2D GetAnchorPoint(Vector2D relativeAnchor);

        Vector2D ToTransformSpace(Vector2D point);

        Vector2D ToWorldSpace(Vector2D point);

        void StartTransformOperation();

        void EndTransformOperation();
    }
}
