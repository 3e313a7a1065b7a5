// AppData and CharControl import this namespace; none of the game's types live in it.
namespace DrataTix.Ad {
}
