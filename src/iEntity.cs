/// <summary>
/// Defines one method, StepUpdate, that implementers must provide; it takes a float offset and an
/// integer step.
/// </summary>
public interface iEntity
{
    void StepUpdate(float offset, int step);
}
