/*
 * Abstract base for entities, adding nothing to ModelBaseMercos but a protected constructor.
 */
namespace ApiMercos
{
    public abstract class BaseEntity : ModelBaseMercos
    {
        protected BaseEntity() { }
    }
}
