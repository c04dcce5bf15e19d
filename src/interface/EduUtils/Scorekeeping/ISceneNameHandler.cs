/*
 * Converts between scene names and cap and game numbers, in both directions.
 */
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.Scorekeeping {
    public interface ISceneNameHandler {
        string contruct(int cap, int game);
        int[] parse(string name);
    }
}
