namespace hpUIFramework
{
    /// <summary>
    /// Marks a panel whose content is moved by dragging and flinging.
    /// </summary>
    public interface IDirectManipulationPanel
    {
    }
}
