/*
 * An empty public class with no fields, methods or base type.
 */
namespace EduUtils.Interface.InterfacePlayList {
    public class InterfaceAction {
    }
}
