using System.Collections.Generic;

/// <summary>
/// Named integer counters shared app-wide. Ids are case-sensitive, and a null id throws.
/// </summary>
public class Counter
{
    
    /// <summary>
    /// Static, so counters outlive scenes and every caller shares them.
    /// </summary>
    static Dictionary<string, int> counterDict = new Dictionary<string, int>();
	
	/// <summary>
	/// Inicia el contador a 0. Si ya existe solo lo reinicia cuando replace es true
	/// </summary>
    public static void Start(string counterId, bool replace = false)
    {
        // When replace is false, an existing counter keeps its current value.
        if (counterDict.ContainsKey(counterId))
        {
            if (replace)
            {
                counterDict.Remove(counterId);
                counterDict.Add(counterId, 0);
            }
        }
        else
        {
            counterDict.Add(counterId, 0);
        }
    }
	
	/// <summary>
	/// Nos devuelve el valor actual del contador. Si el contador no existe nos devuelve -1
	/// </summary>
    public static int Get(string counterId)
    {
        // -1 means missing. A counter starts at 0 and only increases, so it never reads -1 on its
        // own.
        if (!counterDict.ContainsKey(counterId))
        {
            return -1;
        }

        return counterDict[counterId];
    }
	
	/// <summary>
	/// Aumenta el valor del contador y nos lo devuelve
	/// </summary>
    public static int Increase(string counterId)
    {
        // A counter that was never started stays missing and returns -1. It is not created here.
        int value = Get(counterId);

        if (value != -1)
        {
            counterDict.Remove(counterId);
            value++;
            counterDict.Add(counterId, value);
        }

        return value;
    }
	
	/// <summary>
	/// Elimina el contador y nos devuelve su último valor
	/// </summary>
    public static int End(string counterId)
    {
        // Returns the final value, for example 3 after three Increase calls, or -1 if the counter
        // was never started.
        int lastCounterValue = Get(counterId);

        if (lastCounterValue != -1)
        {
            counterDict.Remove(counterId);
        }

        return lastCounterValue;
    }


}
