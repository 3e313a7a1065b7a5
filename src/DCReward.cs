// CharControl imports this namespace; none of the game's types live in it.
namespace DCReward {
}
