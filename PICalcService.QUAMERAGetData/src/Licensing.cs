namespace PICalcService.QUAMERAGetData
{
    /// <summary>
    /// Held as a singleton beside Lock for the life of the application; it carries no state.
    /// </summary>
    public class Licensing
    {
    }
}
