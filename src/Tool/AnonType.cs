/*
 * Wraps one value read from the settings XML, so that readSettingXml can select each element's
 * text into a typed list and read it back through value.
 */
namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// 值包装类
    /// </summary>
    public class AnonType<T>
    {
        public T value;

        public AnonType(T value)
        {
            this.value = value;
        }
    }
}
