using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    /// <summary>
    /// Maps one fixed-width record to a row of ldp_processo_imp, keyed by CodEstabel and NrProcImp.
    /// An instance keeps its field values, last lookup and errors between calls, so one record
    /// should be handled at a time.
    /// </summary>
    public class ProcessoImp
    {
        /// <summary>
		/// Metodo que Incluir tabela ldp_processo_imp
		/// </summary>
		/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Incluir(String Banco)
		{
			Erros.Clear();
			if (!Validar("add",Banco))
			{
				return false;
			}
			Sql = "INSERT INTO ldp_processo_imp (CodEstabel,NrProcImp,CodDespachante,CodFabricante,CodExportador,NumPedido, CodItiner) "
				+ "     VALUES                  (@CodEstabel,@NrProcImp,@CodDespachante,@CodFabricante,@CodExportador,@NumPedido, @CodItiner) ";
			
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);
			dbAcess.addParam("@CodDespachante",CodDespachante);
			dbAcess.addParam("@CodFabricante",CodFabricante);
			dbAcess.addParam("@CodExportador",CodExportador);
			dbAcess.addParam("@NumPedido",NumPedido);
			dbAcess.addParam("@CodItiner",CodItiner);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ProcessoImp.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}
	
		/// <summary>
		/// Metodo que Modificar a tabela ldp_processo_imp
		/// </summary>
	/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Modificar(String Banco)
		{
			Erros.Clear();
			// This relies on Localizar having run first, because Validar only checks that
			// DsProcessoImp holds a row. IncluiDados calls this method only after a successful
			// Localizar.
			if (!Validar("mod",Banco))
			{
				return false;
			}
			Sql = "UPDATE ldp_processo_imp SET CodDespachante=@CodDespachante,CodFabricante=@CodFabricante, "
				+ "                            CodExportador=@CodExportador,NumPedido=@NumPedido, CodItiner=@CodItiner "
				+ " WHERE CodEstabel=@CodEstabel AND NrProcImp=@NrProcImp ";
			
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);
			dbAcess.addParam("@CodDespachante",CodDespachante);
			dbAcess.addParam("@CodFabricante",CodFabricante);
			dbAcess.addParam("@CodExportador",CodExportador);
			dbAcess.addParam("@NumPedido",NumPedido);
			dbAcess.addParam("@CodItiner",CodItiner);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ProcessoImp.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Metodo Excluir ldp_processo_imp
		/// </summary>
		/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Excluir(String Banco)
		{
			Erros.Clear();
			// Validar does not check anything for "del". Deleting a key that has no row still
			// returns true.
			if (!Validar("del",Banco))
			{
				return false;
			}
			Sql = " DELETE FROM ldp_processo_imp "
				+ " WHERE CodEstabel=@CodEstabel AND NrProcImp=@NrProcImp ";
			
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ProcessoImp.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}

        /// <summary>
		/// Metodo que Valida as Procedures de ldp_processo_imp
		/// </summary>
		/// <param name="String">Banco
		/// <param name="String">Status, (add,mod,del)</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		private Boolean Validar(String Status,String Banco)
		{
			Erros.Clear();
			DataSet DataSetLocal = new DataSet();
			if (Status=="mod")
			{
				if (DsProcessoImp.Tables.Count == 0)
				{
					Erros.Add("ProcessoImp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsProcessoImp.Tables[0].Rows.Count == 0)
				{
					Erros.Add("ProcessoImp.Validar: ProcessoImp nao encontrado");
					return false;
				}
			}
			
			if (Status=="add")
			{
				DataSetLocal = new DataSet();
				// The key values are concatenated into the SQL text, so Aspas doubles any single
				// quote to keep the string literal intact. For example, O'X becomes 'O''X'.
				Sql = "SELECT CodEstabel FROM ldp_processo_imp "
					+ " WHERE CodEstabel='" + Aspas(CodEstabel) + "' "
					+ "   AND NrProcImp='" + Aspas(NrProcImp) + "' ";
				DataSetLocal = dbAcess.execSql(Sql,Banco);
				if (dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				// Any existing row with this key rejects the insert. A record that is reported
				// twice therefore fails the second time unless IncluiDados routes it to Modificar.
				if (DataSetLocal.Tables[0].Rows.Count>0)
				{
					Erros.Add("ProcessoImp.Validar: ProcessoImp ja cadastrado");
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Metodo Localizar ldp_processo_imp
		/// </summary>
		/// <param name="String">Banco
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Localizar(String Banco)
		{
			// The cached result is cleared first, so that a failed query cannot leave an earlier
			// match behind for Validar("mod") to accept.
			DsProcessoImp.Clear();
			Erros.Clear();
			Sql = "SELECT * FROM ldp_processo_imp "
				+ " WHERE CodEstabel='" + Aspas(CodEstabel) + "' "
				+ "   AND NrProcImp='" + Aspas(NrProcImp) + "' ";
			DsProcessoImp = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count>0)
			{
				Erros.Add("ProcessoImp.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			if (!CarregaAtributos())
			{
				return false;
			}
			
			return true;	
		}
		
		/// <summary>
		/// Metodo para gravar os dados recebidos do arquivo para a tabela.
		/// </summary>
		/// <param name="String">Dados recebidos do arquivo a ser importado.
		/// <param name="String">Banco de dados a ser inserido
		/// <returns>Retorna true caso sem erros
		/// 				 retorna false caso de erros</returns>
		public bool IncluiDados(DataRow drDados,String Banco)
		{
			bool Registro = false;
			
			//CodEstabel
			try
			{
				CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3)); 
				//NrProcImp
				NrProcImp = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,12)); 
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("ProcessoImp.IncluiDados: " +  e.Message.ToString());
				return false;
			}

			// The operation code must be exactly "D" to delete. Any other code falls through to
			// the insert-or-update path.
			if (drDados["Operacao"].ToString()=="D")
			{
				if (!Excluir(Banco))
				{
					return false;
				}
				return true;
			}
			//inicio => Somente se não for Delete
			if (Localizar(Banco))
			{
				Registro = true;
			}

			// The non-key fields are read only after the lookup, because CarregaAtributos
			// overwrites every property with the stored row. Reading them earlier would lose the
			// file values.
			try 
			{
				//CodDespachante
				CodDespachante = Funcoes.getInt(drDados["Dados"].ToString().Substring(15,10)); 
				//CodFabricante
				CodFabricante = Funcoes.getInt(drDados["Dados"].ToString().Substring(25,10)); 
				//CodExportador
				CodExportador = Funcoes.getInt(drDados["Dados"].ToString().Substring(35,10)); 
				//NumPedido
				NumPedido = Funcoes.getInt(drDados["Dados"].ToString().Substring(45,10)); 
				//CodItiner
				CodItiner = Funcoes.getInt(drDados["Dados"].ToString().Substring(55,10)); 
			} 
			catch (Exception e)
			{
				// A parse failure is recorded through Erro, which is the same list as Erros.
				// Nothing is written to the table in that case.
				Erro.Add("ProcessoImp.IncluiDados: " +  e.Message.ToString());
				return false;
			}

			if (!Registro)
			{
				if (!Incluir(Banco))
				{
					return false;
				}
			}
			else 
			{
				if (!Modificar(Banco))
				{
					return false;
				}
			}
			//fim => Somente se não for Delete
			
			return true;
		}

		/// <summary>
		/// Propriedade do Campo CodEstabel
		/// </summary
		public String CodEstabel
		{
			get{return _CodEstabel;}
			set{_CodEstabel = value;}
		}
		/// <summary>
		/// Propriedade do Campo NrProcImp
		/// </summary
		public String NrProcImp
		{
			get{return _NrProcImp;}
			set{_NrProcImp = value;}
		}
		/// <summary>
		/// Propriedade do Campo CodDespachante
		/// </summary
		public int CodDespachante
		{
			get{return _CodDespachante;}
			set{_CodDespachante = value;}
		}
		/// <summary>
		/// Propriedade do Campo CodFabricante
		/// </summary
		public int CodFabricante
		{
			get{return _CodFabricante;}
			set{_CodFabricante = value;}
		}
		/// <summary>
		/// Propriedade do Campo CodExportador
		/// </summary
		public int CodExportador
		{
			get{return _CodExportador;}
			set{_CodExportador = value;}
		}
		/// <summary>
		/// Propriedade do Campo NumPedido
		/// </summary
		public int NumPedido
		{
			get{return _NumPedido;}
			set{_NumPedido = value;}
		}
		/// <summary>
		/// Propriedade do Campo CodItiner
		/// </summary
		public int CodItiner
		{
			get{return _CodItiner;}
			set{_CodItiner = value;}
		}

		
		/// <summary>
		/// Campo que armazena as Erros do sistema
		/// </summary>
		public ArrayList Erro
		{
			get { return Erros; }
			set { Erros = value; }
		}
		/// <summary>
		/// Funcao que Carrega Atributos.
		/// </summary>
		/// <returns>Retorna true caso sem erros
		/// 				 retorna false caso de erros</returns>
		private bool CarregaAtributos()
		{
			// An empty result is reported as an error so that Localizar returns false. IncluiDados
			// relies on that false to choose insert over update.
			if (DsProcessoImp.Tables.Count == 0)
			{
				Erros.Add("ProcessoImp.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if (DsProcessoImp.Tables[0].Rows.Count == 0)
			{
				Erros.Add("ProcessoImp.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			try 
			{
				CodEstabel = Funcoes.getString(DsProcessoImp.Tables[0].Rows[0]["CodEstabel"]);
				NrProcImp = Funcoes.getString(DsProcessoImp.Tables[0].Rows[0]["NrProcImp"]);
				CodDespachante = Funcoes.getInt(DsProcessoImp.Tables[0].Rows[0]["CodDespachante"]);
				CodFabricante = Funcoes.getInt(DsProcessoImp.Tables[0].Rows[0]["CodFabricante"]);
				CodExportador = Funcoes.getInt(DsProcessoImp.Tables[0].Rows[0]["CodExportador"]);
				NumPedido = Funcoes.getInt(DsProcessoImp.Tables[0].Rows[0]["NumPedido"]);
				CodItiner = Funcoes.getInt(DsProcessoImp.Tables[0].Rows[0]["CodItiner"]);
			} 
			catch (Exception e)
			{
				Erros.Add("ProcessoImp.CarregaAtributos: " +  e.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Duplica as aspas simples de um valor usado em comandos Sql
		/// </summary>
		private static String Aspas(String Valor)
		{
			// A null value passes through unchanged. A null key then adds nothing to the query
			// text.
			if (Valor == null)
			{
				return null;
			}
			return Valor.Replace("'", "''");
		}
		///<summary>
		///Declaracao de objeto para usar comandos Sql
		///</summary>
		String Sql = "";
		/// <summary>
		/// Declaracao de objeto para acesso ao banco de dados
		/// </summary>
		DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Declaracao de objeto para usar DataSet na tabela ldp_processo_imp
		/// </summary>
		DataSet DsProcessoImp = new DataSet();
		/// <summary>
		/// Declaracao de objeto para armazenar Erros de tratamento
		/// </summary>
		ArrayList Erros = new ArrayList();
		/// <summary>
		/// Control
		/// </summary>
		Funcoes Funcoes = new Funcoes();

        /// <summary>
        /// Atributo do Campo CodEstabel
        /// </summary
        private String _CodEstabel = "";
		/// <summary>
		/// Atributo do Campo NrProcImp
		/// </summary
		private String _NrProcImp = "";
		/// <summary>
		/// Atributo do Campo CodDespachante
		/// </summary
		private int _CodDespachante = 0;
		/// <summary>
		/// Atributo do Campo CodFabricante
		/// </summary
		private int _CodFabricante = 0;
		/// <summary>
		/// Atributo do Campo CodExportador
		/// </summary
		private int _CodExportador = 0;
		/// <summary>
		/// Atributo do Campo NumPedido
		/// </summary
		private int _NumPedido = 0;
		/// <summary>
		/// Atributo do Campo CodItiner
		/// </summary
		private int _CodItiner = 0;
	}
}
