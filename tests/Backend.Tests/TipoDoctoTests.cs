/*
 * Puts TipoDocto through insert, update and delete import lines, reading the row back by document
 * code after each step. A Pesquisa confirms that the update left exactly one row.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class TipoDoctoTests
  {
    // A line in the layout that TipoDocto.IncluiDados reads: code 0-3, description 4-43.
    static string Linha(string Codigo, string Descricao)
    {
      // The code is padded to 4 characters and the description to 40, giving a 44-character line;
      // the read-back expects both values without padding.
      return Codigo.PadRight(4) + Descricao.PadRight(40);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      TipoDocto Tipo = new TipoDocto();
      Assert.True(Tipo.IncluiDados(Teste.Linha("I", Linha("8TD", "Nota de debito")), Teste.Banco), Tipo.Erro.Count > 0 ? Tipo.Erro[0].ToString() : "");

      TipoDocto Lido = new TipoDocto { CodDocto = "8TD" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("8TD", "Nota de debito"), (Lido.CodDocto, Lido.Descricao));

      Assert.True(Tipo.IncluiDados(Teste.Linha("A", Linha("8TD", "Nota de credito")), Teste.Banco), Tipo.Erro.Count > 0 ? Tipo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("Nota de credito", Lido.Descricao);
      // One row for "8TD" after the update shows that the A line rewrote the existing row.
      Assert.Single(Lido.Pesquisa("8TD", Teste.Banco).Tables[0].Rows);

      Assert.True(Tipo.IncluiDados(Teste.Linha("D", Linha("8TD", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_tipo_docto WHERE CodDocto='8TD'").Rows);
    }
  }
}
