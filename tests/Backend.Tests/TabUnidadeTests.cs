/*
 * Puts TabUnidade through insert, update and delete import lines, reading the row back by its unit
 * code after each step. A Pesquisa confirms that the update left a single row for the code.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class TabUnidadeTests
  {
    // A line in the layout that TabUnidade.IncluiDados reads: unit 0-1, description 2-16.
    static string Linha(string Un, string Descricao)
    {
      // "8U" fills the two-character unit field exactly; a description such as "Caixa com oito"
      // (14 characters) fits in the 15 allowed, and the assertions expect it without padding.
      return Un.PadRight(2) + Descricao.PadRight(15);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      TabUnidade Unidade = new TabUnidade();
      Assert.True(Unidade.IncluiDados(Teste.Linha("I", Linha("8U", "Unidade oito")), Teste.Banco), Unidade.Erro.Count > 0 ? Unidade.Erro[0].ToString() : "");

      TabUnidade Lida = new TabUnidade { Un = "8U" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("8U", "Unidade oito"), (Lida.Un, Lida.Descricao));

      Assert.True(Unidade.IncluiDados(Teste.Linha("A", Linha("8U", "Caixa com oito")), Teste.Banco), Unidade.Erro.Count > 0 ? Unidade.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Caixa com oito", Lida.Descricao);
      // A single row for "8U" shows that the A line updated the row rather than inserting another.
      Assert.Single(Lida.Pesquisa("8U", Teste.Banco).Tables[0].Rows);

      Assert.True(Unidade.IncluiDados(Teste.Linha("D", Linha("8U", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_tab_unidade WHERE Un='8U'").Rows);
    }
  }
}
