/*
 * Lists the six JSON value kinds, plus a choice between double and single float width.
 */
namespace YMMJSONUtils
{
    public enum FloatSize
    {
        Double,
        Single
    }

    public enum JObjectKind
    {
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }
}
