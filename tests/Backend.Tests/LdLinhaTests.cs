/*
 * Checks that LdLinha imports a fixed-width line as an insert, an update and a delete. After each
 * step it reads the row back through Localizar, Pesquisa or a direct query. Linhas runs every
 * import. Lida is reloaded with the same three-part key to see each change.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdLinhaTests
  {
    // A line in the layout that LdLinha.IncluiDados reads: line, group, category, description, flag.
    static string Linha(string Descricao, string Ativo)
    {
      // Each key field is ten digits, so the description starts at position 30 and the flag sits
      // at position 90, giving a 91-character record.
      return "0000060001" + "0000000062" + "0000000063" + Descricao.PadRight(60) + Ativo;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdLinha Linhas = new LdLinha();
      Assert.True(Linhas.IncluiDados(Teste.Linha("I", Linha("Linha seis", "S")), Teste.Banco), Linhas.Erro.Count > 0 ? Linhas.Erro[0].ToString() : "");

      LdLinha Lida = new LdLinha { CodLinha = 60001, CodGrLinha = 62, CodCatLinha = 63 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal((60001, 62, 63, "Linha seis", true), (Lida.CodLinha, Lida.CodGrLinha, Lida.CodCatLinha, Lida.Descricao, Lida.Ativo));
      // The column compares equal to the text "True", so the S flag is kept as true.
      Assert.Equal("True", Teste.Consulta("SELECT Ativo FROM ldp_ld_linha WHERE CodLinha=60001").Rows[0]["Ativo"]);

      Assert.True(Linhas.IncluiDados(Teste.Linha("A", Linha("Linha inativa", "N")), Teste.Banco), Linhas.Erro.Count > 0 ? Linhas.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Linha inativa", false), (Lida.Descricao, Lida.Ativo));

      Assert.Single(new LdLinha().Pesquisa("63", "62", "60001", Teste.Banco).Tables[0].Rows);

      Assert.True(Linhas.IncluiDados(Teste.Linha("D", Linha("", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_linha WHERE CodLinha=60001").Rows);
    }
  }
}
