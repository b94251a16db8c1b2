using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ContaTests
  {
    // A line in the layout that Conta.IncluiDados reads.
    static string Linha(string CtCodigo, string Titulo, int Natureza, int Tipo)
    {
      // Natureza and Tipo are appended as printed, so each takes one character while it stays a
      // single digit. Linha("3CONTA01", "Caixa", 1, 2) ends in "12".
      return CtCodigo.PadRight(8) + Titulo.PadRight(32) + Natureza + Tipo;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Conta Conta = new Conta();
      Assert.True(Conta.IncluiDados(Teste.Linha("I", Linha("3CONTA01", "Caixa", 1, 2)), Teste.Banco), Conta.Erro.Count > 0 ? Conta.Erro[0].ToString() : "");

      Conta Lida = new Conta { CtCodigo = "3CONTA01" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("3CONTA01", "Caixa", 1, 2), (Lida.CtCodigo, Lida.Titulo, Lida.Natureza, Lida.Tipo));

      Assert.True(Conta.IncluiDados(Teste.Linha("A", Linha("3CONTA01", "Bancos", 2, 3)), Teste.Banco), Conta.Erro.Count > 0 ? Conta.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Bancos", 2, 3), (Lida.Titulo, Lida.Natureza, Lida.Tipo));
      // One row for the code shows that the A line replaced the fields in place.
      Assert.Single(Lida.Pesquisa("3CONTA01", Teste.Banco).Tables[0].Rows);

      Assert.True(Conta.IncluiDados(Teste.Linha("D", Linha("3CONTA01", "", 0, 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Conta WHERE CtCodigo='3CONTA01'").Rows);
    }
  }
}
