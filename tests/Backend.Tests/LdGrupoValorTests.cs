/*
 * Imports, changes, finds and deletes value group 580001 through LdGrupoValor.IncluiDados,
 * checking the description and active flag with Localizar.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdGrupoValorTests
  {
    // A line in the layout that LdGrupoValor.IncluiDados reads.
    static string Linha(int Codigo, string Descricao, string Ativo)
    {
      // The code takes 10 digits and the description is padded to 60; S or N for Ativo follows, 71
      // characters in all.
      return Codigo.ToString("D10") + Descricao.PadRight(60) + Ativo;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      LdGrupoValor Grupo = new LdGrupoValor();
      Assert.True(Grupo.IncluiDados(Teste.Linha("I", Linha(580001, "Premium", "S")), Teste.Banco), Grupo.Erro.Count > 0 ? Grupo.Erro[0].ToString() : "");

      LdGrupoValor Lido = new LdGrupoValor { CodGrLinha = 580001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Premium", true), (Lido.Descricao, Lido.Ativo));

      Assert.True(Grupo.IncluiDados(Teste.Linha("A", Linha(580001, "Popular", "N")), Teste.Banco), Grupo.Erro.Count > 0 ? Grupo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      // The N flag turns Ativo false, and the new description replaces the old one.
      Assert.Equal(("Popular", false), (Lido.Descricao, Lido.Ativo));

      Assert.Single(new LdGrupoValor().Pesquisa("580001", Teste.Banco).Tables[0].Rows);

      // The delete line stops after the 10-digit code.
      Assert.True(Grupo.IncluiDados(Teste.Linha("D", 580001.ToString("D10")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_grupo_valor WHERE CodGrLinha=580001").Rows);
    }
  }
}
