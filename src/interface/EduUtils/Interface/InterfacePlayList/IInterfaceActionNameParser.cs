/*
 * Declares the action kinds and subkinds, and a parser that turns an InterfaceAction into an
 * IElement that is typed as a lesson or a game.
 */
using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.InterfacePlayList {
    public enum ActionType {

        GAME,
        MOVIE,
        JUMPER,
        NONE        
        
    }

    public interface IInterfaceActionNameParser {
        IElement parse(InterfaceAction action);
    }
    public enum ActionSubType {
        NONE,
        PART,
        GAME_INTRO,
        GAME_DIFICULTY,
        NON_VISUAL,
        NONE_BLOCKING_OUTRO,
    }

}
