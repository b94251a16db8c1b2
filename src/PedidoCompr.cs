/*
 * Mirrors one ldp_pedido_compr row, keyed by NumPedido, with the order date, the Responsavel text
 * and the CodEmitente number. Localizar must load the row into DsPedidoCompr before Modificar is
 * allowed, and CarregaAtributos copies that row into the properties. Incluir first queries for the
 * key and refuses a duplicate, while Excluir deletes by key unchecked. IncluiDados turns one
 * fixed-width record into a delete, an update or an insert, depending on its operation code and on
 * whether the key already exists. Every step reports through the shared Erros list and a false
 * return.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas {
	public class PedidoCompr {
		#region Declaracoes de variaveis
		string Sql = "";
		/// <summary>
		/// Shared by all methods; after each query or update its Erros list decides success.
		/// </summary>
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Holds the last Localizar result; while it has no tables, Validar treats Modificar as
		/// called too early.
		/// </summary>
		DataSet DsPedidoCompr = new DataSet();
		/// <summary>
		/// Also exposed through Erro, so callers read the messages of the latest operation from the
		/// same list.
		/// </summary>
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		#endregion

		#region Métodos
		/// <summary>
		/// Validar("add") must find no row with this NumPedido before the four fields are inserted
		/// as parameters.
		/// </summary>
		public bool Incluir(string Banco) {
			this.Erros.Clear();
			if (!Validar("add",Banco))
				return false;

			Sql = "INSERT INTO ldp_pedido_compr (NumPedido,CodEmitente,DataPedido,Responsavel) " +
					"     VALUES                  (@NumPedido,@CodEmitente,@DataPedido,@Responsavel) ";
			dbAcess.addParam("@NumPedido",NumPedido);
			dbAcess.addParam("@CodEmitente",CodEmitente);
			dbAcess.addParam("@DataPedido",DataPedido);
			dbAcess.addParam("@Responsavel",Responsavel);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PedidoCompr.Incluir: "+dbAcess.Erros[0].ToString());
				return false;
			} else
				return true;
		}

		/// <summary>
		/// Updates every non-key column of the row whose NumPedido is current now, which is the one
		/// Localizar found as long as the key was not changed in between.
		/// </summary>
		public bool Modificar(string Banco) {
			Erros.Clear();
			if (!Validar("mod",Banco))
				return false;

			Sql = "UPDATE ldp_pedido_compr SET CodEmitente=@CodEmitente,DataPedido=@DataPedido,Responsavel=@Responsavel " +
					" WHERE NumPedido=@NumPedido ";
			dbAcess.addParam("@NumPedido",NumPedido);
			dbAcess.addParam("@CodEmitente",CodEmitente);
			dbAcess.addParam("@DataPedido",DataPedido);
			dbAcess.addParam("@Responsavel",Responsavel);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PedidoCompr.Modificar: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// No existence check is made for a delete; the statement is sent for the current
		/// NumPedido.
		/// </summary>
		public bool Excluir(string Banco) {
			Erros.Clear();
			if (!Validar("del",Banco))
				return false;

			Sql = " DELETE FROM ldp_pedido_compr " +
					" WHERE NumPedido=@NumPedido ";
			dbAcess.addParam("@NumPedido",NumPedido);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PedidoCompr.Excluir: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// "del" and any unknown Status fall through to true.
		/// </summary>
		private bool Validar(string Status,string Banco) {
			Erros.Clear();

			DataSet ds;
			
			//valida atualizar
			if (Status == "mod") {
				if (DsPedidoCompr.Tables.Count == 0) {
					Erros.Add("PedidoCompr.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				// Localizar ran but matched no row, so there is nothing to modify.
				if (DsPedidoCompr.Tables[0].Rows.Count == 0) {
					Erros.Add("PedidoCompr.Validar: PedidoCompr nao encontrado");
					return false;
				}
			}

			//valida incluir
			if (Status == "add") {

				//cria dataset para validar a inclusao 
				ds = new DataSet();

				//faz a consulta passando o objeto como parametro
				Sql = "SELECT NumPedido FROM ldp_pedido_compr " +
						" WHERE NumPedido="+NumPedido+" ";
				ds = dbAcess.execSql(Sql,Banco);

				//verifica se tem erro
				if (dbAcess.Erros.Count > 0) {
					// All DbAcesso errors are carried over here, unlike the single first error
					// taken elsewhere.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				//verifica se encontrou algum registro
				if (ds.Tables[0].Rows.Count > 0) {
					Erros.Add("PedidoCompr.Validar: PedidoCompr ja cadastrado");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// On success the four properties hold the stored row; on failure Erros says whether the
		/// query failed or no row matched.
		/// </summary>
		public bool Localizar(string Banco) {
			//limpa o dataset
			DsPedidoCompr.Clear();
			Erros.Clear();

			//cria a sql
			Sql = "SELECT * FROM ldp_pedido_compr " +
					" WHERE NumPedido="+NumPedido+" ";

			//retorna os dados
			DsPedidoCompr = dbAcess.execSql(Sql,Banco);

			//verifica se retornou erros
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PedidoCompr.Localizar: "+dbAcess.Erros[0].ToString());
				return false;
			}

			//carrega os atributos da classe com os valores do dataset
			if (!CarregaAtributos())
				return false;

			return true;
		}

		/// <summary>
		/// Dados layout: characters 0–8 NumPedido, 9–18 DataPedido, 19–30 Responsavel, 31–39
		/// CodEmitente, so at least 40 characters are needed. The key is read first because Excluir
		/// and Localizar both need it. Operacao "D" deletes; anything else upserts.
		/// </summary>
		public bool IncluiDados(DataRow drDados,string Banco) {
			bool Update = false;
			try
			{
				NumPedido = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,9));
			}
			catch (Exception erro)
			{
				// Erro is the same list as Erros, so this replaces whatever an earlier call left
				// there.
				Erro.Clear();
				Erro.Add("Ext-PedidoCompr.IncluiDados: "+erro.Message.ToString());
				return false;
			}
			if (drDados["Operacao"].ToString() == "D") {
				if (!Excluir(Banco))
					return false;
				else
					return true;
			} else {
				// A false return, for no row or for a query error, sends the record to Incluir,
				// which clears Localizar's messages before validating.
				if (Localizar(Banco)) {
					Update = true;
				}

				try {
					// The fields are set in order, so if DataPedido cannot be converted,
					// Responsavel and CodEmitente keep their previous or loaded values and nothing
					// is written.
					DataPedido = Funcoes.convData(drDados["Dados"].ToString().Substring(9,10));
					Responsavel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(19,12));
					CodEmitente = Funcoes.getInt(drDados["Dados"].ToString().Substring(31,9));
				} catch (Exception erro) {
					// Messages from Localizar are not cleared here, so they stay in front of this
					// one.
					Erro.Add("Ext-PedidoCompr.IncluiDados: "+erro.Message.ToString());
					return false;
				}

				// Update is true only when Localizar found and loaded the row, which also
				// satisfies Validar("mod").
				if (!Update) {
					if (!Incluir(Banco))
						return false;
				} else {
					if (!Modificar(Banco))
						return false;
				}
				return true;
			}
		}
		#endregion

		#region Atributos

		private int _NumPedido = 0;

		public int NumPedido {
			get { return _NumPedido; }
			set { _NumPedido = value; }
		}

		private int _CodEmitente = 0;

		public int CodEmitente {
			get { return _CodEmitente; }
			set { _CodEmitente = value; }
		}

		/// <summary>
		/// No initializer, so the value is DateTime.MinValue until it is set.
		/// </summary>
		private DateTime _DataPedido;

		public DateTime DataPedido {
			get { return _DataPedido; }
			set { _DataPedido = value; }
		}

		private string _Responsavel = "";

		public string Responsavel {
			get { return _Responsavel; }
			set { _Responsavel = value; }
		}

		/// <summary>
        /// Erro/Retorno
        /// </summary>
		public ArrayList Erro {
			// Hands out the internal list, and assigning replaces it for all later calls.
			get { return Erros; }
			set { Erros = value; }
		}

		#endregion

		#region Metodos gerados automaticamente

		/// <summary>
		/// Private Member for PedidoCompr CarregaAtributos
		/// </summary>
		private bool CarregaAtributos() {
			// A never-filled DataSet and an empty result give the same not-found message.
			if (DsPedidoCompr.Tables.Count == 0) {
				Erros.Add("PedidoCompr.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsPedidoCompr.Tables[0].Rows.Count == 0) {
				Erros.Add("PedidoCompr.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			//preenche os atributos da classe com o retorno do dataset
			try {
				// Only row 0 is used, and any conversion error stops the copy partway and returns
				// false.
				NumPedido = Funcoes.getInt(DsPedidoCompr.Tables[0].Rows[0]["NumPedido"]);
				CodEmitente = Funcoes.getInt(DsPedidoCompr.Tables[0].Rows[0]["CodEmitente"]);
				DataPedido = Funcoes.convData(DsPedidoCompr.Tables[0].Rows[0]["DataPedido"]);
				Responsavel = Funcoes.getString(DsPedidoCompr.Tables[0].Rows[0]["Responsavel"]);
			} catch (Exception erro) {
				Erros.Add("PedidoCompr.CarregaAtributos: "+erro.Message);
				return false;
			}

			return true;
		}

		#endregion
	}
}
