// Temporary, until 006 (EvveRel) builds on its own branch: stands for the EvveRel namespace that
// MainWindow imports (it uses no EvveRel type). On merge, delete this file and reference
// ../006_EvveRel/EvveRel.csproj from SmartBoardCyleNo.csproj.
namespace EvveRel
{
}
