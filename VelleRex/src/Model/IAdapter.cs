namespace VelleRex.Model
{
    /// <summary>
    /// classes that provide adapting to different formats should implement this interface
    /// </summary>
    /// <typeparam name="T1">list of origin type</typeparam>
    /// <typeparam name="T2">list of destination type</typeparam>
    public interface IAdapter<in T1, out T2>
    {
        /// <summary>
        /// converts from origin list type to destination list type
        /// </summary>
        /// <param name="origin">data in origin format</param>
        /// <returns>data in destination format</returns>
        T2 Adapt(T1 origin);
    }
}
