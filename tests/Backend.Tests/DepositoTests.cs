/*
 * Takes one Deposito through insert, update and delete by IncluiDados. It checks that the
 * one-letter flag after the name is stored as IndAcabado.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class DepositoTests
  {
    // A line in the layout that Deposito.IncluiDados reads: "S" in the flag means ACABADO.
    static string Linha(string Nome, string Acabado)
    {
      // The code "3DP" is fixed and the name is padded to 40, followed by the flag. "S" reads back
      // as true and "N" as false, and the D line leaves the flag empty.
      return "3DP" + Nome.PadRight(40) + Acabado;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Deposito Deposito = new Deposito();
      Assert.True(Deposito.IncluiDados(Teste.Linha("I", Linha("Produto acabado", "S")), Teste.Banco), Deposito.Erro.Count > 0 ? Deposito.Erro[0].ToString() : "");

      Deposito Lido = new Deposito { CodDepos = "3DP" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("3DP", "Produto acabado", true), (Lido.CodDepos, Lido.Nome, Lido.IndAcabado));

      Assert.True(Deposito.IncluiDados(Teste.Linha("A", Linha("Materiais", "N")), Teste.Banco), Deposito.Erro.Count > 0 ? Deposito.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      // The A line renames the depot and clears the flag in the same step.
      Assert.Equal(("Materiais", false), (Lido.Nome, Lido.IndAcabado));
      Assert.Single(Lido.Pesquisa("3DP", Teste.Banco).Tables[0].Rows);

      Assert.True(Deposito.IncluiDados(Teste.Linha("D", Linha("", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Deposito WHERE CodDepos='3DP'").Rows);
    }
  }
}
