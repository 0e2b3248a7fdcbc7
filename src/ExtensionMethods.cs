/*
 * Home of the game's extension methods. Several scripts import it; none of them calls one yet, and
 * the namespace exists for those using directives.
 */
namespace ExtensionMethods {
}
