/// <summary>
/// Empty class with no fields, methods or explicit base class.
/// </summary>
public class FunFactorFX 
{
}
