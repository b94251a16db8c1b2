/*
 * Runs ItemEstab.IncluiDados through the insert, change and delete of the row for item IT4001 at
 * establishment 401. It then feeds in a line too short for the key and expects a false result with
 * a message in Erro.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ItemEstabTests
  {
    // A line in the layout that ItemEstab.IncluiDados reads.
    static string Linha(string Deposito, string Ggf, string Mat, string Mob, string Quantidade)
    {
      // Establishment (3) and item (6) form the key, followed by the deposit (3). Four amounts
      // follow, each zero-filled to 12, so 1.25 becomes 000000001.25.
      return "401" + "IT4001" + Deposito.PadRight(3) + Ggf.PadLeft(12, '0') + Mat.PadLeft(12, '0')
        + Mob.PadLeft(12, '0') + Quantidade.PadLeft(12, '0');
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ItemEstab Item = new ItemEstab();
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("ALM", "1.25", "10.5", "3.75", "100")), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      ItemEstab Lido = new ItemEstab { CodEstabel = "401", ItCodigo = "IT4001" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("ALM", 1.25m, 10.5m, 3.75m, 100m), (Lido.DepositoPad, Lido.ValUnitGgfM, Lido.ValUnitMatM, Lido.ValUnitMobM, Lido.QtidadeAtu));

      Assert.True(Item.IncluiDados(Teste.Linha("A", Linha("EXP", "2", "20.25", "4", "37.5")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("EXP", 2m, 20.25m, 4m, 37.5m), (Lido.DepositoPad, Lido.ValUnitGgfM, Lido.ValUnitMatM, Lido.ValUnitMobM, Lido.QtidadeAtu));

      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("", "0", "0", "0", "0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_item_estab WHERE CodEstabel='401' AND ItCodigo='IT4001'").Rows);

      // A line too short for the key is refused through Erro.
      Assert.False(Item.IncluiDados(Teste.Linha("D", "401"), Teste.Banco));
      // The message begins with the class and method name of the failing call.
      Assert.StartsWith("ItemEstab.IncluiDados: ", Item.Erro[0].ToString());
    }
  }
}
