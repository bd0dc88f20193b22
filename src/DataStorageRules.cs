/// <summary>
/// Static helpers that turn a number into its stored form and back by negating it, with one
/// encode/decode pair each for int, double, float and long; negating twice returns the input, so
/// decode(encode(x)) equals x, and zero stays zero.
/// </summary>
public class DataStorageRules
{
    public DataStorageRules()
    {
    }


    public static int encodeInteger(int orign)
    {
        return -orign;
    }

    public static int decodeInteger(int orign)
    {
        return -orign;
    }

    public static double encodeDouble(double orign)
    {
       return -orign;
    }

    public static double decodeDouble(double orign)
    {
        return -orign;
    }

    public static float encodeFloat(float orign)
    {
        return -orign;
    }

    public static float decodeFloat(float orign)
    {
        return -orign;
    }

    public static long encodeLong(long orign)
    {
        return -orign;
    }

    public static long decodeLong(long orign)
    {
        return -orign;
    }

}
