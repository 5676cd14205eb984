/*
 * Base with an integer id whose ToString hands the instance to ObjectUtils.ToStringReflection.
 */
using Zalrevik;

public class BasedDef
{
    public int id { get; set; }

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }

}
