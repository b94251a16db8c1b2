using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdCarteiraVendedorTests
  {
    // A line in the layout that LdCarteiraVendedor.IncluiDados reads: seller 0-9, period 10-19,
    // customer 20-29.
    static string Linha(int Vendedor, string Periodo, int Cliente)
    {
      return Vendedor.ToString("D10") + Periodo + Cliente.ToString("D10");
    }

    [Fact]
    public void ImportaPesquisaEExclui()
    {
      DateTime Periodo = new DateTime(2026, 3, 1);
      LdCarteiraVendedor Carteira = new LdCarteiraVendedor();
      Assert.True(Carteira.IncluiDados(Teste.Linha("I", Linha(880001, "01/03/2026", 880002)), Teste.Banco), Carteira.Erro.Count > 0 ? Carteira.Erro[0].ToString() : "");

      LdCarteiraVendedor Lida = new LdCarteiraVendedor { CodVendedor = 880001, Periodo = Periodo, CodCliente = 880002 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal((880001, Periodo, 880002), (Lida.CodVendedor, Lida.Periodo, Lida.CodCliente));

      // Pesquisa and the duplicate check of Incluir write the period into the SQL text.
      Assert.Single(Lida.Pesquisa(880001, Periodo, 880002, Teste.Banco).Tables[0].Rows);
      Assert.False(Lida.Incluir(Teste.Banco));
      Assert.Contains("ja cadastrado", Lida.Erro[0].ToString());

      // The same line again finds the row and leaves it as it is.
      Assert.True(Carteira.IncluiDados(Teste.Linha("A", Linha(880001, "01/03/2026", 880002)), Teste.Banco), Carteira.Erro.Count > 0 ? Carteira.Erro[0].ToString() : "");
      Assert.Single(Teste.Consulta("SELECT * FROM ldp_ld_carteira_vendedor WHERE CodVendedor=880001").Rows);

      Assert.True(Carteira.IncluiDados(Teste.Linha("D", Linha(880001, "01/03/2026", 880002)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_carteira_vendedor WHERE CodVendedor=880001").Rows);
    }
  }
}
