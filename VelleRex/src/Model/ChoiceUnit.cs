using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// A measured value's name (its choice element) together with its unit.
    /// </summary>
    /// <typeparam name="TChoice">choice enumeration naming the measured values</typeparam>
    public class ChoiceUnit<TChoice>
    {
        public ChoiceUnit(TChoice choiceType, UnitType unitType)
        {
            this.ChoiceType = choiceType;
            this.UnitType = unitType;
        }

        public TChoice ChoiceType { get; private set; }

        public UnitType UnitType { get; private set; }
    }
}
