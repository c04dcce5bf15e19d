namespace EduUtils.Interface.CapitolInterface {
    public enum CapElementType {
        LESSON,
        GAME,
    }

    /// <summary>
    /// An element is either LESSON or GAME and carries an integer ID.
    /// </summary>
    public interface IElement {

        CapElementType getElementType();

        int getElementID();

        /**
         * Indicates if the metadata of this element and another element is the same.
         * */
        bool isSameElementMetadata(IElement b);
    }
}
