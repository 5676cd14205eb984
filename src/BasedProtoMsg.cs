/*
 * Abstract base for the message classes below; its ToString passes the instance to
 * ObjectUtils.ToStringReflection.
 */
using Zalrevik;

public abstract class BasedProtoMsg
{

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }

}
